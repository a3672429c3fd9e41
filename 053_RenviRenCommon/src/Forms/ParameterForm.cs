using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace RenviRen.Common
{
    /// <summary>
    /// A small popup asking for one number, placed at a dimension the user clicked. Enter
    /// accepts, Escape cancels; a check box (for a negative value) can be added.
    /// </summary>
    public class ParameterForm : Form
    {
        private readonly TextBox _textBox = new TextBox { Location = new Point(2, 2), Width = 80 };

        public ParameterForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            ClientSize = new Size(84, 24);
            var ok = new Button { DialogResult = DialogResult.OK, Size = Size.Empty };
            var cancel = new Button { DialogResult = DialogResult.Cancel, Size = Size.Empty };
            Controls.AddRange(new Control[] { _textBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Null until AddCheckBox is called.
        /// </summary>
        public CheckBox CheckBox { get; private set; }

        /// <summary>
        /// Reading a text that is no number throws FormatException.
        /// </summary>
        public double Value
        {
            get { return double.Parse(_textBox.Text, CultureInfo.CurrentCulture); }
            set { _textBox.Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        public void AddCheckBox()
        {
            CheckBox = new CheckBox { Text = "-", Location = new Point(84, 4), AutoSize = true };
            Controls.Add(CheckBox);
            ClientSize = new Size(120, 24);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _textBox.SelectAll();
            _textBox.Focus();
        }
    }
}
