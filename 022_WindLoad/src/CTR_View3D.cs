/*
 * Hosts a native 3D view that draws a model into this control's window and rotates it as the mouse
 * drags. Painting, rotation and visibility changes call into the view only when its pointer is
 * set, and Dispose destructs and frees both native objects.
 */
using System;

namespace WindLoad
{
    public class CTR_View3D : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Owned by this control; Dispose deletes them and resets the pointers.
        /// </summary>
        private unsafe CView3D* view3D;
        private unsafe CModel* model;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CTR_View3D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "CTR_View3D";
            this.Size = new System.Drawing.Size(132, 105);
            this.ResumeLayout(false);
        }

        // 绘制需要自定义
        protected unsafe override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (view3D != null)
            {
                view3D->DrawModel();
                view3D->Swap();
            }
        }

        // 鼠标控制, 旋转模型
        bool mouseDown = false;
        int iLastMX, iLastMY;
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            mouseDown = true;
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            mouseDown = false;
        }

        protected unsafe override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (mouseDown && view3D != null)
            {
                // Rotates 0.01 per pixel since the last event: vertical motion feeds the first
                // angle, horizontal the second, so 50 pixels right gives 0.5.
                view3D->Rotate(0.01f * (e.Y - iLastMY), 0.01f * (e.X - iLastMX));
                view3D->DrawModel();
                view3D->Swap();
            }
            // Recorded on every move, pressed or not, so a drag starts from the previous cursor
            // position.
            iLastMX = e.X;
            iLastMY = e.Y;
        }
        #region 初始化 OpenGL 场景

        protected override void OnCreateControl()
        {
        }
        #endregion

        protected unsafe override void OnHandleDestroyed(System.EventArgs e)
        {
            if (view3D != null)
                view3D->WClear();
        }

        protected unsafe override void OnVisibleChanged(System.EventArgs e)
        {
            if (view3D != null && model != null)
            {
                view3D->WClear();
                // On each visibility change the view is cleared, handed this control's window
                // handle, given the model again and redrawn.
                view3D->Destory((HWND__*)this.Handle.ToPointer(), false);
                view3D->setModel(model);
                view3D->DrawModel();
                view3D->Swap();
            }
        }

        float fW;
        float fH;
        float fD;

        /// <summary>The building's width, height and depth for the preview, which is redrawn.</summary>
        public void SetW(float w) { fW = w; Invalidate(); }

        public void SetH(float h) { fH = h; Invalidate(); }

        public void SetD(float d) { fD = d; Invalidate(); }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (view3D != null)
                {
                    // Each object is destructed before being freed; nulling the pointers
                    // afterwards stops a second Dispose from touching them.
                    CView3D* pt = view3D;
                    pt->Destruct();
                    Module1.delete(pt);
                }
                view3D = null;

                if (model != null)
                {
                    CModel* pt = model;
                    pt->Destruct();
                    Module1.delete(pt);
                }
                model = null;
            }

            base.Dispose(disposing);
        }
    }
}
