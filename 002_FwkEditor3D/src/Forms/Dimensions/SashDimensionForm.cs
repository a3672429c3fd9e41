/*
 * Dialog for choosing how outside sash dimensions are split: equally or in thirds. The caller
 * reads Ratio and RbEqualUsed after the dialog closes. The constructor translates the captions and
 * enables the two thirds options only when exactly two sashes are passed. Each thirds button's
 * handler writes Ratio, which otherwise keeps its 0.5 default.
 */
using Framework3D;
using Presentation.Winforms.Translation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FwkEditor3D.Forms.Dimensions
{
    public partial class SashDimensionForm : System.Windows.Forms.Form
    {
        public double Ratio { get; private set; } = 0.5;

        public SashDimensionForm(List<Framework3D.VirtualDatabase.LockDimensionInfo.SashInfo> sashes)
        {
            InitializeComponent();
            H_Translate h_Translate = new H_Translate("FRMW3D");

            this.bt_OK.Text = h_Translate.TranslateMessage("FRMW3D", 253, "__OK");
            this.bt_Cancel.Text = h_Translate.TranslateMessage("FRMW3D", 254, "__Cancel");
            this.Text = h_Translate.TranslateMessage("FRMW3D", 394, "__Outside sash dimensions");
            this.gb_sashDimensionType.Text = h_Translate.TranslateMessage("FRMW3D", 304, "__Sash dimension type");
            this.rb_equal.Text = h_Translate.TranslateMessage("FRMW3D", 305, "__Equal");

            // A count of 2 gives true and enables both thirds options. Any other count, including
            // an empty list, greys them out and leaves Equal (checked in the designer) as the only
            // choice.
            var disableOther = sashes.Count == 2;

            this.rb_oneTier.Enabled = disableOther;
            this.rb_twoTier.Enabled = disableOther;
        }

        private void rb_oneTier_CheckedChanged(object sender, EventArgs e)
        {
            this.Ratio = 1.0 / 3;
        }

        private void rb_twoTier_CheckedChanged(object sender, EventArgs e)
        {
            this.Ratio = 2.0 / 3;
        }

        /// <summary>
        /// Lets the caller tell the Equal choice apart from a thirds choice, since Ratio alone is
        /// only written by the thirds handlers.
        /// </summary>
        public bool RbEqualUsed()
        {
            return this.rb_equal.Checked;
        }
    }
}
