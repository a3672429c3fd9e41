/*
 * A TextBox whose text is read and written as a double. Parsing accepts either a comma or a period
 * as the decimal separator, and formatting always uses the invariant culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Welnevan.CustomGeometry
{
    public class DoubleTextBox : TextBox
    {
        private System.ComponentModel.IContainer components;

        public DoubleTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every comma is turned into a period before parsing with the invariant culture, so "3,5"
        /// and "3.5" both give 3.5. On failure p_rv is set to -1 and false is returned, so callers
        /// must test the result, not the value.
        /// </summary>
        private bool ParseDouble(string p_text, out double p_rv)
        {
            double d;
            if (false == double.TryParse(p_text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                p_rv = -1;
                return false;
            }

            p_rv = d;
            return true;
        }

        public double DoubleValue
        {
            get
            {
                double rv;
                if (ParseDouble(this.Text, out rv))
                    return rv;

                // Unparsable text, including an empty box, throws CustomGeometryException with the
                // text in quotes followed by a localized message.
                throw new CustomGeometryException(string.Format("\"{0}\" {1}.", this.Text, CultureData.CG_CantBeParsedAsDouble));
            }
            set
            {
                // Keeps at most two decimals and drops trailing zeros: 2.0 shows as "2" and 1.5 as
                // "1.5". Reading DoubleValue back loses any precision beyond two decimals.
                this.Text = value.ToString("0.##", CultureInfo.InvariantCulture);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


    }
}
