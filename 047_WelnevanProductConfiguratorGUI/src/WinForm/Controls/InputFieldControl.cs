using System;
using System.Windows.Forms;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    /// <summary>
    /// A text box for a text, number or integer parameter. A number field takes what the numeric
    /// type reads (metric or feet and inches), an integer field whole numbers. The value is taken
    /// when Enter is pressed or the field is left; a value that does not fit is put back to the
    /// last one.
    /// </summary>
    public class InputFieldControl : TextBox
    {
        private readonly bool _isText;
        private readonly bool _isInteger;
        private string _value;

        public event Action<InputFieldControl> ValueChanged;

        public InputFieldControl(bool isText, bool isInteger)
        {
            _isText = isText;
            _isInteger = isInteger;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) TakeValue(); };
            Leave += (s, e) => TakeValue();
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                Text = value;
            }
        }

        private bool IsValid(string text)
        {
            if (_isText)
                return true;
            if (_isInteger)
                return int.TryParse(text, out int _);
            return NumericType.TryConvertToDouble(text, out double _);
        }

        private void TakeValue()
        {
            if (Text == _value)
                return;
            if (!IsValid(Text))
            {
                Text = _value;
                return;
            }
            _value = Text;
            ValueChanged?.Invoke(this);
        }
    }
}
