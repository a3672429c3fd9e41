/*
 * Edits a position as two distances, from top and from bottom, whose sum stays fixed at the
 * starting total. Changing either box sets the other box to the sum minus the new value, clamped
 * to that box's range. SetTopBottomBounds narrows both ranges. Callers read the distances or how
 * far each has changed from its starting value, and HSumHolderDialog reuses this logic with a
 * horizontal layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.UIControls;

namespace Welnevan.GridManager.Tools.Dialogs
{
    public class VSumHolderDialog : PopupDialogBase, ISumHolderDialog
    {
        /// <summary>
        /// mSum is fixed at construction. mIntitialTop and mInitialBottom keep the starting values
        /// for TopChange and BottomChange.
        /// </summary>
        private double mTop, mBottom, mSum, mIntitialTop, mInitialBottom;
        private IContainer components;
        protected DelayedLimitedTextBox tbFromTop;
        protected DelayedLimitedTextBox tbFromBottom;
        protected PictureBox pbImage;

        public VSumHolderDialog()
        {
            InitializeComponent();
        }
        public VSumHolderDialog(Vect2 pMousepos, Point pParentLocation, Size pParentSize,double pTop, double pBottom)
            : base(pMousepos, pParentLocation, pParentSize, null)
        {
            InitializeComponent();
            tbFromBottom.DecimalPrecision = DefaultDecimalPrecision;
            tbFromTop.DecimalPrecision = DefaultDecimalPrecision;
            mIntitialTop = mTop = pTop;
            mInitialBottom = mBottom = pBottom;
            mSum = pTop + pBottom;
            // Until SetTopBottomBounds is called, each box can range from 0 to the full sum.
            tbFromTop.MinValue = 0;
            tbFromTop.MaxValue = mSum;
            tbFromBottom.MinValue = 0;
            tbFromBottom.MaxValue = mSum;
            tbFromTop.DoubleValue = mTop;
            tbFromBottom.DoubleValue = mBottom;

            Localize();
        }

        private void Localize()
        {
            Text = GridManagerLocalization.Position;
        }

        /// <summary>
        /// With y pointing down, this moves the dialog 5 pixels right and up by its own height less
        /// 10.
        /// </summary>
        protected override Point Offset { get { return new Point(5, -Height + 10); } }

        public virtual double TopDistance { get { return mTop; } }
        public virtual double BottomDistance { get { return mBottom; } }
        public virtual double TopChange { get { return mTop - mIntitialTop; } }
        public virtual double BottomChange { get { return mBottom - mInitialBottom; } }

        /// <summary>
        /// Caps each minimum by the other side's maximum so that neither range is empty. For
        /// example, with sum 10, minTop 8 and minBottom 5, maxBottom is 5 and maxTop is 2, so
        /// minTop becomes 5 and minBottom becomes 2. Top then ranges from 5 to 8 and bottom from 2
        /// to 5.
        /// </summary>
        public void SetTopBottomBounds(double minTop, double minBottom)
        {
            var maxBottom = mSum - minBottom;
            var maxTop = mSum - minTop;
            minTop = System.Math.Min(minTop, maxBottom);
            minBottom = System.Math.Min(minBottom, maxTop);
            tbFromTop.MinValue = minTop;
            tbFromTop.MaxValue = mSum - minBottom;
            tbFromBottom.MinValue = minBottom;
            tbFromBottom.MaxValue = mSum - minTop;
        }
        private void SumHolderPalette_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// mTop takes the typed value and mBottom keeps the exact complement. Only the number
        /// written into the bottom box is clamped to its range. For example, with sum 10, top 9 and
        /// bottom minimum 2, the box shows 2 while mBottom is 1.
        /// </summary>
        private void tbFromTop_ValueChanged(object sender, EventArgs e)
        {
            mTop = tbFromTop.DoubleValue;
            mBottom = mSum - mTop;
            var copy = mBottom;
            if (copy < tbFromBottom.MinValue)
                tbFromBottom.DoubleValue = tbFromBottom.MinValue;
            else if (copy > tbFromBottom.MaxValue)
                tbFromBottom.DoubleValue = tbFromBottom.MaxValue;
            else tbFromBottom.DoubleValue = copy;
        }

        /// <summary>
        /// Mirrors tbFromTop_ValueChanged with the roles of top and bottom swapped.
        /// </summary>
        private void tbFromBottom_ValueChanged(object sender, EventArgs e)
        {
            mBottom = tbFromBottom.DoubleValue;
            mTop = mSum - mBottom;
            var copy = mTop;
            if (copy < tbFromTop.MinValue)
                tbFromTop.DoubleValue = tbFromTop.MinValue;
            else if (copy > tbFromTop.MaxValue)
                tbFromTop.DoubleValue = tbFromTop.MaxValue;
            else tbFromTop.DoubleValue = copy;
        }

        private void num_KeyUp(object sender, KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        private void tbFromTop_KeyUp(object sender, KeyEventArgs e)
        {
            HandleKeyUp(sender, e);
        }

        private void tbFromBottom_KeyUp(object sender, KeyEventArgs e)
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
            this.tbFromTop = new DelayedLimitedTextBox(this.components);
            this.tbFromBottom = new DelayedLimitedTextBox(this.components);
            this.pbImage = new PictureBox();
            ((ISupportInitialize)this.pbImage).BeginInit();
            this.SuspendLayout();
            this.btnOk.Location = new Point(131, 6);
            this.btnOk.Margin = new Padding(4);
            this.btnOk.Size = new Size(32, 46);
            this.tbFromTop.DecimalPrecision = 3;
            this.tbFromTop.DefaultValue = 0d;
            this.tbFromTop.DoubleValue = 0d;
            this.tbFromTop.EqualityCheck = true;
            this.tbFromTop.IntValue = 0;
            this.tbFromTop.Location = new Point(30, 6);
            this.tbFromTop.MaxValue = double.MaxValue;
            this.tbFromTop.MinValue = double.MinValue;
            this.tbFromTop.Name = "tbFromTop";
            this.tbFromTop.OnlyInteger = false;
            this.tbFromTop.Size = new Size(94, 20);
            this.tbFromTop.TabIndex = 2;
            this.tbFromTop.Text = "0";
            this.tbFromTop.Timeout = 1000;
            this.tbFromTop.ValueChanged += new EventHandler(this.tbFromTop_ValueChanged);
            this.tbFromTop.KeyUp += new KeyEventHandler(this.tbFromTop_KeyUp);
            this.tbFromBottom.DecimalPrecision = 3;
            this.tbFromBottom.DefaultValue = 0d;
            this.tbFromBottom.DoubleValue = 0d;
            this.tbFromBottom.EqualityCheck = true;
            this.tbFromBottom.IntValue = 0;
            this.tbFromBottom.Location = new Point(30, 32);
            this.tbFromBottom.MaxValue = double.MaxValue;
            this.tbFromBottom.MinValue = double.MinValue;
            this.tbFromBottom.Name = "tbFromBottom";
            this.tbFromBottom.OnlyInteger = false;
            this.tbFromBottom.Size = new Size(94, 20);
            this.tbFromBottom.TabIndex = 2;
            this.tbFromBottom.Text = "0";
            this.tbFromBottom.Timeout = 1000;
            this.tbFromBottom.ValueChanged += new EventHandler(this.tbFromBottom_ValueChanged);
            this.tbFromBottom.KeyUp += new KeyEventHandler(this.tbFromBottom_KeyUp);
            this.pbImage.Image = global::Welnevan.GridManager.Tools.Properties.Resources.pos_ver_arrow;
            this.pbImage.Location = new Point(2, 6);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new Size(22, 50);
            this.pbImage.TabIndex = 3;
            this.pbImage.TabStop = false;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(166, 54);
            this.Controls.Add(this.tbFromTop);
            this.Controls.Add(this.tbFromBottom);
            this.Controls.Add(this.pbImage);
            this.Margin = new Padding(4);
            this.Name = "VSumHolderDialog";
            this.Text = "Position";
            this.Controls.SetChildIndex(this.pbImage, 0);
            this.Controls.SetChildIndex(this.tbFromBottom, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.tbFromTop, 0);
            ((ISupportInitialize)this.pbImage).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
