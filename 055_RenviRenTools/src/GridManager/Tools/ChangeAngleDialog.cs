/*
 * Small popup with a single numeric box for an angle, positioned from the mouse and parent control
 * and limited to 30–330. Angle reads the box's value. On activation the box takes focus with its
 * text selected, so typing replaces the value. Key releases in the box go to the base dialog's
 * HandleKeyUp.
 */
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.Math.LinearAlgebra;
using System.Drawing;

namespace RenviRen.Tools.GridManager.Tools {
    public class ChangeAngleDialog : PopupDialogBase {
        private RenviRen.Common.Controls.DelayedLimitedTextBoxX tbAngle;
        private System.ComponentModel.IContainer components = null;

        public ChangeAngleDialog() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The given initial angle replaces the designer default of 30; the title and OK text are
        /// localized.
        /// </summary>
        public ChangeAngleDialog(Vect2 pMousepos, Point pParentLocation, Size pParentSize, double pInitialAngle)
            : base(pMousepos, pParentLocation, pParentSize, null) {
            this.InitializeComponent();
            this.tbAngle.DoubleValue = pInitialAngle;
            Text = Common.FrameworkLocalization.Instance["Angle"];
            this.btnOk.Text = Common.FrameworkLocalization.Instance["Ok"];
        }

        public double Angle {
            get {
                return this.tbAngle.DoubleValue;
            }
        }

        private void ChangeAngleDialog_Activated(object sender, System.EventArgs e) {
            this.tbAngle.Focus();
            this.tbAngle.SelectAll();
        }

        private void tbAngle_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            this.HandleKeyUp(sender, e);
        }

        /// <summary>
        /// Disposes the container that owns tbAngle before the base dialog disposes.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. MinValue 30 and MaxValue 330 bound what Angle can return, and KeyUp and
        /// Activated are wired here.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tbAngle = new RenviRen.Common.Controls.DelayedLimitedTextBoxX(this.components);
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(71, 3);
            this.btnOk.Size = new Size(44, 22);
            // 
            // tbAngle
            // 
            this.tbAngle.Border.Class = "TextBoxBorder";
            this.tbAngle.DefaultValue = 0D;
            this.tbAngle.DoubleValue = 30D;
            this.tbAngle.EqualityCheck = true;
            this.tbAngle.IntValue = 30;
            this.tbAngle.Location = new Point(6, 5);
            this.tbAngle.MaxValue = 330D;
            this.tbAngle.MinValue = 30D;
            this.tbAngle.Name = "tbAngle";
            this.tbAngle.OnlyInteger = false;
            this.tbAngle.Size = new Size(59, 20);
            this.tbAngle.TabIndex = 25;
            this.tbAngle.Text = "30";
            this.tbAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbAngle.Timeout = 1000;
            this.tbAngle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbAngle_KeyUp);
            // 
            // ChangeAngleDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(123, 30);
            this.Controls.Add(this.tbAngle);
            this.Name = "ChangeAngleDialog";
            this.Text = "Angle";
            this.Activated += new System.EventHandler(this.ChangeAngleDialog_Activated);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.tbAngle, 0);
            this.ResumeLayout(false);
        }
    }
}
