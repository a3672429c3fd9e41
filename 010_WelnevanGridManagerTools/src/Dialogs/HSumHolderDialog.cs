/*
 * Lays out the inherited top/bottom distance dialog horizontally, with a horizontal arrow image
 * and the two boxes side by side below it. All value handling stays in VSumHolderDialog.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Tools.Dialogs
{
    public class HSumHolderDialog : VSumHolderDialog
    {
        private IContainer components;

        public HSumHolderDialog()
        {
            InitializeComponent();
        }
        public HSumHolderDialog(Vect2 pMousepos, Point pParentLocation, Size pParentSize, double pTop, double pBottom)
            : base(pMousepos, pParentLocation, pParentSize, pTop, pBottom)
        {
            InitializeComponent();
        }

        private void tbFromTop_KeyUp(object sender, KeyEventArgs e)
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

        /// <summary>
        /// Runs after the base InitializeComponent, so it only moves, anchors and resizes inherited
        /// controls and swaps the image.
        /// </summary>
        private void InitializeComponent()
        {
            ((ISupportInitialize)this.pbImage).BeginInit();
            this.SuspendLayout();
            this.tbFromTop.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.tbFromTop.Location = new Point(3, 44);
            this.tbFromTop.Margin = new Padding(4);
            this.tbFromTop.Size = new Size(49, 20);
            this.tbFromTop.KeyUp += new KeyEventHandler(this.tbFromTop_KeyUp);
            this.tbFromBottom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.tbFromBottom.Location = new Point(60, 44);
            this.tbFromBottom.Margin = new Padding(4);
            this.tbFromBottom.Size = new Size(52, 20);
            this.tbFromBottom.KeyUp += new KeyEventHandler(this.tbFromTop_KeyUp);
            this.pbImage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.pbImage.Image = global::Welnevan.GridManager.Tools.Properties.Resources.pos_hor_arrow;
            this.pbImage.Location = new Point(3, 17);
            this.pbImage.Margin = new Padding(4);
            this.pbImage.Size = new Size(112, 24);
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOk.Location = new Point(121, 17);
            this.btnOk.Margin = new Padding(5);
            this.btnOk.Size = new Size(34, 45);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(158, 66);
            this.Margin = new Padding(5);
            this.Name = "HSumHolderDialog";
            ((ISupportInitialize)this.pbImage).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
