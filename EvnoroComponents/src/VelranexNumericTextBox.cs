using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// A text box that takes only a number. Typing is limited to digits, one decimal separator
    /// and (unless AlwaysPositive) a leading minus; on leaving, the value is kept between Minimum
    /// and Maximum (when Maximum is above Minimum), rounded to Multiple (when not 0) and shown
    /// with NumberDigit decimals.
    /// </summary>
    public class VelranexNumericTextBox : VelranexTextBox
    {
        public VelranexNumericTextBox()
        {
            AlwaysPositive = true;
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Multiple { get; set; }
        public int NumberDigit { get; set; }

        [DefaultValue(true)]
        public bool AlwaysPositive { get; set; }

        /// <summary>
        /// Shows an empty box rather than 0.
        /// </summary>
        public bool TextEmptyIfZero { get; set; }

        /// <summary>
        /// The number in the box; an empty or unreadable text counts as 0.
        /// </summary>
        public double GetNumericValue()
        {
            double value;
            return TryParse(Text, out value) ? value : 0.0;
        }

        public void SetNumericValue(double value)
        {
            Text = Format(Constrain(value));
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (!char.IsControl(c) && !char.IsDigit(c))
            {
                bool separator = (c == '.' || c == ',') && NumberDigit > 0 && Text.IndexOfAny(new[] { '.', ',' }) < 0;
                bool minus = c == '-' && !AlwaysPositive && SelectionStart == 0 && !Text.StartsWith("-");
                if (!separator && !minus)
                    e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            SetNumericValue(GetNumericValue());
            base.OnValidating(e);
        }

        private double Constrain(double value)
        {
            if (AlwaysPositive && value < 0)
                value = -value;
            if (Multiple > 0)
                value = Math.Round(value / Multiple) * Multiple;
            if (Maximum > Minimum)
                value = Math.Max(Minimum, Math.Min(Maximum, value));
            return Math.Round(value, Math.Max(0, Math.Min(15, NumberDigit)));
        }

        private string Format(double value)
        {
            if (TextEmptyIfZero && value == 0)
                return string.Empty;
            return value.ToString("F" + Math.Max(0, NumberDigit), CultureInfo.InvariantCulture);
        }

        internal static bool TryParse(string text, out double value)
        {
            return double.TryParse((text ?? string.Empty).Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
