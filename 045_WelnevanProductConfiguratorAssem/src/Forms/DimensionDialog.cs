using System.Globalization;
using System.Windows.Forms;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.Assembling.Forms
{
    /// <summary>
    /// Asks for a new length of a dimension: a text box holding the current value and an OK
    /// button. Text that is no length leaves the value as it was.
    /// </summary>
    public class DimensionDialog : Form
    {
        private readonly TextBox _valueBox = new TextBox { Dock = DockStyle.Top };
        private float _value;

        public DimensionDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new System.Drawing.Size(120, 48);
            var ok = new Button { Text = CultureData.Ok, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_valueBox);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public float Value
        {
            get
            {
                float value;
                return NumericType.TryConvertToSingle(_valueBox.Text, out value) ? value : _value;
            }
            set
            {
                _value = value;
                _valueBox.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
