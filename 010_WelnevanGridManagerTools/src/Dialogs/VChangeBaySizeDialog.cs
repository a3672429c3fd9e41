/*
 * Reuses the bay size dialog with a vertical layout. The constructor passes everything to
 * HChangeBaySizeDialog, and this class only moves the buttons, swaps in up, down and vertical
 * images and sets vertical tooltips.
 */
using Welnevan.GridManager.Commands;
using Welnevan.Math.LinearAlgebra;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.GridManager.Tools.Dialogs
{
    public class VChangeBaySizeDialog : HChangeBaySizeDialog
    {
        private IContainer components;

        public VChangeBaySizeDialog()
        {
            InitializeComponent();
        }
        public VChangeBaySizeDialog(Vect2 pMousepos, Point pParentLocation, Size pParentSize, BayExtensionMode pBayExtensionMode,
                                    BayExtensionModeFilter bayExtensionModeFilter, double pThickness, double pMinThickness, 
                                    double pMaxThickness, string title=null)
            : base(pMousepos, pParentLocation, pParentSize, pBayExtensionMode, bayExtensionModeFilter, pThickness, pMinThickness, pMaxThickness, title)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Here minus means bottom and plus means top, matching the down and up images set below.
        /// </summary>
        protected override void LocalizeTooltips()
        {
            ToolTip t = new ToolTip();
            t.SetToolTip(gbMinus, GridManagerLocalization.ExtendOrShrinkBayBottom);
            t.SetToolTip(gbCenter, GridManagerLocalization.ExtendOrShrinkBayCenteredV);
            t.SetToolTip(gbPlus, GridManagerLocalization.ExtendOrShrinkBayTop);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// gbPlus moves to the left (x 3) and gbMinus to the right (x 64), so the upward shift
        /// button comes first.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.gbMinus.Image = global::Welnevan.GridManager.Tools.Properties.Resources.shift_down;
            this.gbMinus.Location = new Point(64, 28);
            this.gbMinus.Margin = new Padding(4, 4, 4, 4);
            this.gbCenter.Image = global::Welnevan.GridManager.Tools.Properties.Resources.shift_both_ver;
            this.gbCenter.Location = new Point(32, 28);
            this.gbCenter.Margin = new Padding(4, 4, 4, 4);
            this.gbPlus.Image = global::Welnevan.GridManager.Tools.Properties.Resources.shift_up;
            this.gbPlus.Location = new Point(3, 28);
            this.gbPlus.Margin = new Padding(4, 4, 4, 4);
            this.tbThickness.Location = new Point(3, 6);
            this.tbThickness.Margin = new Padding(4, 4, 4, 4);
            this.tbThickness.Size = new Size(90, 20);
            this.btnOk.Location = new Point(97, 6);
            this.btnOk.Margin = new Padding(5, 5, 5, 5);
            this.btnOk.Size = new Size(29, 51);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(129, 58);
            this.Margin = new Padding(5, 5, 5, 5);
            this.Name = "VChangeBaySizeDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
