using Welnevan.UIControls;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace RenviRen.Common.Controls
{
    public partial class DrawingTransformationToolsUC
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DrawingTransformationToolsUCController _controller;

        #region Component Designer generated code


        /// <summary> 
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpTransform = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.rbtnTranMirror = new GradientPushButton();
            this.rbtnTranMove = new GradientPushButton();
            this.rbtnTranRot = new GradientPushButton();
            this.gpTransform.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpTransform
            // 
            this.gpTransform.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpTransform.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gpTransform.Controls.Add(this.rbtnTranMirror);
            this.gpTransform.Controls.Add(this.rbtnTranMove);
            this.gpTransform.Controls.Add(this.rbtnTranRot);
            this.gpTransform.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpTransform.DrawTitleBox = false;
            this.gpTransform.Location = new System.Drawing.Point(0, 0);
            this.gpTransform.Name = "gpTransform";
            this.gpTransform.Size = new System.Drawing.Size(222, 75);
            // 
            // 
            // 
            this.gpTransform.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.gpTransform.Style.BackColorGradientAngle = 90;
            this.gpTransform.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gpTransform.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTransform.Style.BorderBottomWidth = 1;
            this.gpTransform.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemSeparator;
            this.gpTransform.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTransform.Style.BorderLeftWidth = 1;
            this.gpTransform.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTransform.Style.BorderRightWidth = 1;
            this.gpTransform.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpTransform.Style.BorderTopWidth = 1;
            this.gpTransform.Style.CornerDiameter = 4;
            this.gpTransform.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpTransform.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gpTransform.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpTransform.TabIndex = 39;
            this.gpTransform.Text = "Transform";
            // 
            // rbtnTranMirror
            // 
            this.rbtnTranMirror.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtnTranMirror.BackColor = System.Drawing.Color.Transparent;
            this.rbtnTranMirror.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
            this.rbtnTranMirror.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
            this.rbtnTranMirror.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnTranMirror.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranMirror.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranMirror.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnTranMirror.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranMirror.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
            this.rbtnTranMirror.CornerRadius = 4;
            this.rbtnTranMirror.FadeIn = 30;
            this.rbtnTranMirror.FadeOut = 30;
            this.rbtnTranMirror.FlatAppearance.BorderSize = 0;
            this.rbtnTranMirror.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnTranMirror.ImageSize = new System.Drawing.Size(34, 34);
            this.rbtnTranMirror.Location = new System.Drawing.Point(144, 3);
            this.rbtnTranMirror.Name = "rbtnTranMirror";
            this.rbtnTranMirror.Size = new System.Drawing.Size(62, 47);
            this.rbtnTranMirror.TabIndex = 44;
            this.rbtnTranMirror.UseVisualStyleBackColor = true;
            // 
            // rbtnTranMove
            // 
            this.rbtnTranMove.BackColor = System.Drawing.Color.Transparent;
            this.rbtnTranMove.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
            this.rbtnTranMove.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
            this.rbtnTranMove.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnTranMove.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranMove.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranMove.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnTranMove.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranMove.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
            this.rbtnTranMove.CornerRadius = 4;
            this.rbtnTranMove.FadeIn = 30;
            this.rbtnTranMove.FadeOut = 30;
            this.rbtnTranMove.FlatAppearance.BorderSize = 0;
            this.rbtnTranMove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnTranMove.ImageSize = new System.Drawing.Size(32, 32);
            this.rbtnTranMove.Location = new System.Drawing.Point(10, 3);
            this.rbtnTranMove.Name = "rbtnTranMove";
            this.rbtnTranMove.Size = new System.Drawing.Size(62, 47);
            this.rbtnTranMove.TabIndex = 42;
            this.rbtnTranMove.UseVisualStyleBackColor = true;
            // 
            // rbtnTranRot
            // 
            this.rbtnTranRot.BackColor = System.Drawing.Color.Transparent;
            this.rbtnTranRot.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
            this.rbtnTranRot.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
            this.rbtnTranRot.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnTranRot.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranRot.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranRot.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnTranRot.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnTranRot.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
            this.rbtnTranRot.CornerRadius = 4;
            this.rbtnTranRot.FadeIn = 30;
            this.rbtnTranRot.FadeOut = 30;
            this.rbtnTranRot.FlatAppearance.BorderSize = 0;
            this.rbtnTranRot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnTranRot.ImageSize = new System.Drawing.Size(35, 35);
            this.rbtnTranRot.Location = new System.Drawing.Point(78, 3);
            this.rbtnTranRot.Name = "rbtnTranRot";
            this.rbtnTranRot.Size = new System.Drawing.Size(62, 47);
            this.rbtnTranRot.TabIndex = 43;
            this.rbtnTranRot.UseVisualStyleBackColor = true;
            // 
            // DrawingTransformationToolsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpTransform);
            this.Name = "DrawingTransformationToolsUC";
            this.Size = new System.Drawing.Size(222, 75);
            this.gpTransform.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void LoadButtonImages()
        {
            rbtnTranMove.Image = Properties.Resources.move;
            rbtnTranRot.Image = Properties.Resources.rotate;
            rbtnTranMirror.Image = Properties.Resources.mirror;
        }

        internal GradientPushButton rbtnTranMirror;
        internal GradientPushButton rbtnTranMove;
        internal GradientPushButton rbtnTranRot;
        private GroupPanel gpTransform;

        public DrawingTransformationToolsUCController Controller
        {
            get { return _controller; }
            set
            {
                if (value != null)
                {
                    if (_controller != null)
                    {
                        _controller.Detach();
                    }
                    _controller = value;
                }
            }
        }

        public GdiDrawingControl.CadDrawing.CDMainTool CDMainTool { get; set; }
    }
}
