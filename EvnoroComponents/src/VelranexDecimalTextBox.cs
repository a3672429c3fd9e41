using System.ComponentModel;
using System.Globalization;

namespace EvnoroComponents
{
    /// <summary>
    /// A text box holding a decimal Value shown with DecimalFormat (for example "N4"); the text
    /// typed is read back into Value on leaving, and an unreadable text goes back to the last value.
    /// </summary>
    public class VelranexDecimalTextBox : VelranexTextBox
    {
        private double _value;
        private string _decimalFormat = "N2";

        public string DecimalFormat
        {
            get { return _decimalFormat; }
            set
            {
                _decimalFormat = value;
                Text = Format(_value);
            }
        }

        public double Value
        {
            get
            {
                double value;
                return TryParse(Text, out value) ? value : _value;
            }
            set
            {
                _value = value;
                Text = Format(value);
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            Value = Value;
            base.OnValidating(e);
        }

        private string Format(double value)
        {
            return value.ToString(_decimalFormat, CultureInfo.InvariantCulture);
        }

        private static bool TryParse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value)
                || VelranexNumericTextBox.TryParse(text, out value);
        }
    }
}
