/*
 * Text box that holds a double next to its text and reparses it with the invariant culture on
 * every edit. Bad edits revert, a lone sign or point counts as zero, and leaving the box reformats
 * the text to at most two decimals.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace GdiDrawingControl.CadDrawing
{
    public class DoubleTextBox : TextBox
    {
        protected double _value;
        private IContainer components;

        public double DoubleValue
        {
            get { return _value; }
            set
            {
                // Text is set before _value because setting it raises TextChanged, which reparses
                // the rounded text. For example, 3.14159 shows as 3.14, the reparse stores 3.14,
                // and the next line restores 3.14159.
                this.Text = value.ToString("0.##", CultureInfo.InvariantCulture);
                _value = value;
            }
        }

        public DoubleTextBox()
        {
            InitializeComponent();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            double parsed;
            if (double.TryParse(this.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                _value = parsed;
            }
            else if (this.Text == "" || this.Text == "+" || this.Text == "-" || this.Text == ".")
            {
                _value = 0d;
            }
            else
            {
                // Setting the old, valid string fires TextChanged again, which parses it and
                // leaves _value unchanged. For example, typing 1.5x gives back 1.5.
                this.Text = _value.ToString("0.##", CultureInfo.InvariantCulture);
            }
            base.OnTextChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            this.DoubleValue = _value;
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
            components = new Container();
        }
    }
}
