/*
 * Defines a fixed-size supplier selection dialog with a general panel above an OK/Cancel bar. On
 * load it replaces the caption and button texts with translations from the WF_SUPP context and
 * switches scaling to DPI. SupplierAddress is read from the embedded Dlg_WU_SupplierSelection, and
 * GetResult reports an integer result code that starts at 2. Dispose releases the designer
 * components and the embedded selection before the form itself.
 */
#region USING

using System;
using System.Windows.Forms;

#endregion USING

namespace Velranex
{
    /// <summary>
    /// Dlg_WF_SupplierSelection.
    /// </summary>
    public partial class Dlg_WF_SupplierSelection : System.Windows.Forms.Form
    {
        #region FIELD

        private HN_Manager m_pManager;
        private Dlg_WU_SupplierSelection m_pDlgSupplierSelection = null;
        private int m_bAllowEmptySupplier = 0;
        /// <summary>
        /// GetResult hands this value out unchanged.
        /// </summary>
        private int m_ocfResult = 2;    //OCFResult 2 - Dialog stornieren

        private System.Windows.Forms.Panel PNL_General;
        private System.Windows.Forms.Button BT_Cancel;
        private System.Windows.Forms.Panel velranexPanelV21;
        protected System.Windows.Forms.Button BT_Ok;
        protected System.ComponentModel.Container components;

        #endregion FIELD

        #region PROPERTIES

        public HN_Address SupplierAddress
        {
            get
            {
                // Reads through to the embedded selection control, which must be set before this
                // is called.
                return this.m_pDlgSupplierSelection.SupplierAddress;       
            }
        }

        #endregion PROPERTIES

        /// <summary>
        /// GetResult.
        /// </summary>
        /// <returns></returns>
        public Int32 GetResult()
        {
            return this.m_ocfResult;
        }

        /// <summary>
        /// Dlg_WF_SupplierSelection_Load.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dlg_WF_SupplierSelection_Load(object sender, EventArgs e)
        {
            HN_Translation pTranslate = new HN_Translation ("WF_SUPP");
          
            // Cancel uses default button index 2 and OK index 1, each given the designer text as
            // input.
            this.BT_Cancel.Text = pTranslate.TransDefButton(2, this.BT_Cancel.Text);
            this.BT_Ok.Text     = pTranslate.TransDefButton(1, this.BT_Ok.Text);

            //19.12.2013 L77.40 Ticket #1446405 - Dialoggrösze angepasst an Inhalt
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            // The designer caption is passed with key 0 in the same translation context.
            this.Text = pTranslate.TransStatic(0, "__Order Supplier Selection");

            pTranslate.InitEventOnTranslationControls(this.Controls);

            if (pTranslate != null)
            {
                pTranslate.Dispose();
            }
        }

        /// <summary>
        /// InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.PNL_General = new System.Windows.Forms.Panel();
            this.BT_Cancel = new System.Windows.Forms.Button();
            this.BT_Ok = new System.Windows.Forms.Button();
            this.velranexPanelV21 = new System.Windows.Forms.Panel();
            this.velranexPanelV21.SuspendLayout();
            this.SuspendLayout();
            // 
            // PNL_General
            // 
            this.PNL_General.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PNL_General.Location = new System.Drawing.Point(0, 0);
            this.PNL_General.Name = "PNL_General";
            this.PNL_General.Size = new System.Drawing.Size(375, 265);
            this.PNL_General.TabIndex = 0;
            // 
            // BT_Cancel
            // 
            this.BT_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.BT_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BT_Cancel.Location = new System.Drawing.Point(295, 4);
            this.BT_Cancel.Name = "BT_Cancel";
            this.BT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BT_Cancel.TabIndex = 48;
            this.BT_Cancel.Text = "Cancel";
            this.BT_Cancel.UseVisualStyleBackColor = false;
            // 
            // BT_Ok
            // 
            this.BT_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_Ok.BackColor = System.Drawing.Color.Transparent;
            this.BT_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BT_Ok.Location = new System.Drawing.Point(214, 4);
            this.BT_Ok.Name = "BT_Ok";
            this.BT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BT_Ok.TabIndex = 47;
            this.BT_Ok.Text = "Ok";
            this.BT_Ok.UseVisualStyleBackColor = false;
            this.BT_Ok.Click += new System.EventHandler(this.BT_Ok_Click);
            // 
            // velranexPanelV21
            // 
            this.velranexPanelV21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.velranexPanelV21.BackColor = System.Drawing.SystemColors.Control;
            this.velranexPanelV21.Controls.Add(this.BT_Ok);
            this.velranexPanelV21.Controls.Add(this.BT_Cancel);
            this.velranexPanelV21.Location = new System.Drawing.Point(0, 265);
            this.velranexPanelV21.Name = "velranexPanelV21";
            this.velranexPanelV21.Size = new System.Drawing.Size(375, 32);
            this.velranexPanelV21.TabIndex = 49;
            // 
            // Dlg_WF_SupplierSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(374, 296);
            this.Controls.Add(this.velranexPanelV21);
            this.Controls.Add(this.PNL_General);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_WF_SupplierSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "__Order Supplier Selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_WF_SupplierSelection_FormClosing);
            this.Load += new System.EventHandler(this.Dlg_WF_SupplierSelection_Load);
            this.velranexPanelV21.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Ok button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BT_Ok_Click(object sender, EventArgs e) 
        { 
                    
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // With disposing false, only the base form is released and managed members are left
            // untouched, as on a finalizer path.
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }

                    // Clearing the field after disposal keeps a second Dispose call from disposing
                    // the selection again.
                    if (this.m_pDlgSupplierSelection != null)
                    {
                        this.m_pDlgSupplierSelection.Dispose();
                        this.m_pDlgSupplierSelection = null;
                    }
                }
                finally
                {
                    // This is in finally so the form's own cleanup runs even if disposing a child
                    // throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
