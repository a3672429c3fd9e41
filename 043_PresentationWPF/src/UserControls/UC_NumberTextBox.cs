using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// A text box for a number, shown with a given number of decimal places; other characters
    /// are not taken.
    /// </summary>
    public class UC_NumberTextBox : TextBox
    {
        private float _value;
        private int _decimalPlaces;

        public UC_NumberTextBox()
        {
            HorizontalContentAlignment = HorizontalAlignment.Right;
            PreviewTextInput += (s, e) => e.Handled = !IsNumberText(e.Text);
            LostFocus += (s, e) => Refresh();
            Refresh();
        }

        /// <summary>The number in the box (0 for a box that holds none).</summary>
        public float Value
        {
            get
            {
                float value;
                return float.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : _value;
            }
            set
            {
                _value = value;
                Refresh();
            }
        }

        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = System.Math.Max(0, value); }
        }

        /// <summary>Writes the value again with the decimal places.</summary>
        public void Refresh()
        {
            _value = Value;
            Text = _value.ToString("F" + _decimalPlaces, CultureInfo.CurrentCulture);
        }

        private static bool IsNumberText(string text)
        {
            foreach (char c in text)
            {
                if (!char.IsDigit(c) && c != '-' && !CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Contains(c.ToString()))
                    return false;
            }
            return true;
        }
    }
}
