/*
 * Shows a small popup where the user types a bay thickness and picks one of three shift buttons
 * (minus, center, plus) that set which way the bay grows or shrinks. The constructor hides the
 * buttons the filter excludes, checks the button for the starting mode and sets the thickness
 * range. The caller then reads Thickness and BayExtensionMode back. VChangeBaySizeDialog reuses
 * the same controls with a vertical layout and its own tooltips through the virtual
 * LocalizeTooltips.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.GridManager.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.UIControls;

namespace Welnevan.GridManager.Tools.Dialogs
{
    public class HChangeBaySizeDialog : PopupDialogBase, IChangeBaySizeDialog
    {
        private IContainer components;
        protected RadioButton gbMinus;
        protected RadioButton gbCenter;
        protected RadioButton gbPlus;
        protected DelayedLimitedTextBox tbThickness;

        public HChangeBaySizeDialog()
        {
            InitializeComponent();
        }
        public HChangeBaySizeDialog(Vect2 mousepos, Point parentLocation, Size parentSize, BayExtensionMode bayExtensionMode,
                                    BayExtensionModeFilter bayExtensionModeFilter,
                                    double thickness, double minThickness, double maxThickness, string title=null)
            : base(mousepos, parentLocation, parentSize, title)
        {
            InitializeComponent();
            tbThickness.DecimalPrecision = DefaultDecimalPrecision;

            // The incoming mode is passed through FilterWith with the same filter that sets the
            // button visibility below. Any result other than Minus or Center checks gbPlus.
            bayExtensionMode = bayExtensionMode.FilterWith(bayExtensionModeFilter);
            gbMinus.Visible = bayExtensionModeFilter.HasFlag(BayExtensionModeFilter.ShiftToMinus);
            gbPlus.Visible = bayExtensionModeFilter.HasFlag(BayExtensionModeFilter.ShiftToPlus);
            gbCenter.Visible = bayExtensionModeFilter.HasFlag(BayExtensionModeFilter.Center);
            
            if (bayExtensionMode == BayExtensionMode.Minus)
            {
                gbMinus.Checked = true;
            }
            else if (bayExtensionMode == BayExtensionMode.Center)
            {
                gbCenter.Checked = true;
            }
            else
            {
                gbPlus.Checked = true;
            }
            // The range is set before the starting value. The designer defaults are
            // double.MinValue and double.MaxValue.
            tbThickness.MinValue = minThickness;
            tbThickness.MaxValue = maxThickness;
            tbThickness.DoubleValue = thickness;

            // Runs on every activation, not just the first, putting the caret in the thickness box
            // with its text selected so that typing replaces it.
            Activated += ChangeBaySizeDialog_Activated;
            LocalizeTooltips();
        }
        /// <summary>
        /// Virtual because the vertical dialog gives the same three buttons bottom, centered and
        /// top meanings. When that dialog is built, its override is the one called from this
        /// constructor.
        /// </summary>
        protected virtual void LocalizeTooltips()
        {
            ToolTip t = new ToolTip();
            t.SetToolTip(gbMinus, GridManagerLocalization.ExtendOrShrinkBayLeft);
            t.SetToolTip(gbCenter, GridManagerLocalization.ExtendOrShrinkBayCenteredH);
            t.SetToolTip(gbPlus, GridManagerLocalization.ExtendOrShrinkBayRight);
        }

        void ChangeBaySizeDialog_Activated(object sender, EventArgs e)
        {
            tbThickness.Focus();
            tbThickness.SelectAll();
        }

        public double Thickness
        {
            get { return tbThickness.DoubleValue; }
        }

        /// <summary>
        /// Reads the checked button in the order Minus, then Center, with Plus as the fallback,
        /// matching the mapping used in the constructor.
        /// </summary>
        public BayExtensionMode BayExtensionMode
        {
            get
            {
                if (gbMinus.Checked)
                    return BayExtensionMode.Minus;
                if (gbCenter.Checked) 
                    return BayExtensionMode.Center;
                return BayExtensionMode.Plus;
            }
        }

        private void tbThickness_KeyUp(object sender, KeyEventArgs e)
        {
            HandleKeyUp(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.gbMinus = new RadioButton();
            this.gbCenter = new RadioButton();
            this.gbPlus = new RadioButton();
            this.tbThickness = new DelayedLimitedTextBox(this.components);
            this.SuspendLayout();
            this.btnOk.Location = new Point(94, 7);
            this.btnOk.Margin = new Padding(4, 4, 4, 4);
            this.btnOk.Size = new Size(32, 52);
            this.gbMinus.Appearance = Appearance.Button;
            this.gbMinus.AutoSize = true;
            this.gbMinus.Image = global::Welnevan.GridManager.Tools.Properties.Resources.shift_left;
            this.gbMinus.Location = new Point(3, 30);
            this.gbMinus.Name = "gbMinus";
            this.gbMinus.Size = new Size(29, 29);
            this.gbMinus.TabIndex = 2;
            this.gbMinus.UseVisualStyleBackColor = true;
            this.gbCenter.Appearance = Appearance.Button;
            this.gbCenter.AutoSize = true;
            this.gbCenter.Image = global::Welnevan.GridManager.Tools.Properties.Resources.shift_both_hor;
            this.gbCenter.Location = new Point(33, 30);
            this.gbCenter.Name = "gbCenter";
            this.gbCenter.Size = new Size(29, 29);
            this.gbCenter.TabIndex = 2;
            this.gbCenter.UseVisualStyleBackColor = true;
            this.gbPlus.Appearance = Appearance.Button;
            this.gbPlus.AutoSize = true;
            this.gbPlus.Checked = true;
            this.gbPlus.Image = global::Welnevan.GridManager.Tools.Properties.Resources.shift_right;
            this.gbPlus.Location = new Point(64, 30);
            this.gbPlus.Name = "gbPlus";
            this.gbPlus.Size = new Size(29, 29);
            this.gbPlus.TabIndex = 2;
            this.gbPlus.TabStop = true;
            this.gbPlus.UseVisualStyleBackColor = true;
            this.tbThickness.DefaultValue = 0d;
            this.tbThickness.DoubleValue = 0d;
            this.tbThickness.EqualityCheck = true;
            this.tbThickness.IntValue = 0;
            this.tbThickness.Location = new Point(3, 7);
            this.tbThickness.MaxValue = double.MaxValue;
            this.tbThickness.MinValue = double.MinValue;
            this.tbThickness.Name = "tbThickness";
            this.tbThickness.OnlyInteger = false;
            this.tbThickness.Size = new Size(90, 20);
            this.tbThickness.TabIndex = 4;
            this.tbThickness.Timeout = 1000;
            this.tbThickness.KeyUp += new KeyEventHandler(this.tbThickness_KeyUp);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(129, 60);
            this.Controls.Add(this.tbThickness);
            this.Controls.Add(this.gbCenter);
            this.Controls.Add(this.gbPlus);
            this.Controls.Add(this.gbMinus);
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "HChangeBaySizeDialog";
            this.Controls.SetChildIndex(this.gbMinus, 0);
            this.Controls.SetChildIndex(this.gbPlus, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.gbCenter, 0);
            this.Controls.SetChildIndex(this.tbThickness, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
