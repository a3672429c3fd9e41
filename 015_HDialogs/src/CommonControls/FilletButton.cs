/*
 * A button whose popup shows a radius label above a vertical container holding a text box with
 * default text 2.5. The constructor builds these items, adds them as sub items, then translates
 * the label. Each stage is wrapped in a try that swallows exceptions, so a failed stage leaves the
 * button usable. GetRadius turns the box text into a positive value, and PopupHeight sums the
 * items' heights.
 */
using System;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Presentation.Winforms.Translation;
using System.Drawing;

namespace HDialogs.CommonControls
{
    public partial class FilletButton : ButtonItem
    {
        /// <summary>
        /// Holds the radius typed by the user; GetRadius reads its text.
        /// </summary>
        private TextBoxItem tbRadius;
        private LabelItem lRadius;
        private ItemContainer icRadius;

        #region Translation

        Presentation.Winforms.Translation.H_Translate _translate;

        #endregion
        public FilletButton()
        {
            InitializeComponent();
            try
            {
                lRadius = new LabelItem();
                lRadius.BackColor = Color.FromArgb(221, 231, 238);
                lRadius.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
                lRadius.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
                lRadius.ForeColor = System.Drawing.Color.FromArgb(0, 21, 110);
                lRadius.Name = "lRadius";
                lRadius.PaddingBottom = 1;
                lRadius.PaddingLeft = 10;
                lRadius.PaddingTop = 1;
                lRadius.SingleLineColor = System.Drawing.Color.FromArgb(197, 197, 197);
                lRadius.Text = "_Radius";

                tbRadius = new TextBoxItem();
                tbRadius.Name = "tbRadius";
                // Width follows the button's PopupWidth so the box spans the popup.
                tbRadius.Size = new Size(PopupWidth, 20);
                tbRadius.Text = "2.5";
                tbRadius.TextChanged += TbRadius_TextChanged;

                icRadius = new ItemContainer();
                icRadius.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
                icRadius.SubItems.Add(tbRadius);


                SubItems.Add(lRadius);
                SubItems.Add(icRadius);
            }
            catch { }

            try
            {
                // Runs after the label exists because Translate writes lRadius.Text; on failure
                // the label keeps "_Radius".
                _translate = new H_Translate("CAD_FILLET");
                Translate(_translate);
            }
            catch { }

        }

        private void TbRadius_TextChanged(object sender, EventArgs e)
        {

        }

        public int PopupHeight()
        {
            // Needs the items from the constructor's first block; they stay null if that block
            // threw.
            return tbRadius.Size.Height + lRadius.Height + icRadius.Size.Height;
        }

        public double GetRadius()
        {
            double radius = 0.0;
            // On failure TryParse leaves radius at 0, and the number format follows the current
            // culture.
            double.TryParse(tbRadius.Text, out radius);

            // Example: "abc" or "-1" give 0.5, while "3" gives 3.
            if (radius <= 0)
                radius = 0.5;

            return radius;
        }

        private void Translate(H_Translate _translate)
        {
            // Key 1 of the CAD_FILLET group; the third argument matches the constructor's default
            // label text.
            this.lRadius.Text = _translate.TranslateMessage("CAD_FILLET", 1, "_Radius");
        }

    }
}
