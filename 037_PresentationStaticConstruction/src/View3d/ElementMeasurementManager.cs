using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Presentation.StaticConstruction.Dialog.Control;
using Welnevan.Math.LinearAlgebra;

namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// A tool whose element's measurements can be typed in.
    /// </summary>
    public interface IElementMeasurementEditable
    {
        /// <summary>A measurement was changed by typing.</summary>
        void MeasurementTbEdited();

        /// <summary>The typing ended: Enter applies (true), Escape cancels (false).</summary>
        void MeasurementTbEditEnd(bool apply);
    }

    /// <summary>
    /// The two measurements of an element on a bar (from the bar's start to the element, and
    /// from the element to the bar's end), as text boxes over the 3-D view at given points: typing
    /// a value moves the element.
    /// </summary>
    public abstract class ElementMeasurementManager : IDisposable
    {
        public delegate void MeasurementChangedHandler();

        private readonly IElementMeasurementEditable _parent;
        private readonly StaticCalculation3DControl _control;
        private readonly TextBox _text1 = new TextBox { Width = 70, Visible = false, TextAlign = HorizontalAlignment.Center };
        private readonly TextBox _text2 = new TextBox { Width = 70, Visible = false, TextAlign = HorizontalAlignment.Center };
        private bool _enabled;
        private bool _setting;

        /// <summary>Raised when a typed value moved the element.</summary>
        public event MeasurementChangedHandler MeasurementChanged;

        protected ElementMeasurementManager(IElementMeasurementEditable parent, StaticCalculation3DControl control)
        {
            _parent = parent;
            _control = control;
            foreach (TextBox box in new[] { _text1, _text2 })
            {
                box.KeyDown += OnTextKeyDown;
                box.TextChanged += OnTextChanged;
                _control?.Controls.Add(box);
            }
        }

        /// <summary>Shown and editable; hiding it ends the editing.</summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (!value)
                {
                    _text1.Visible = false;
                    _text2.Visible = false;
                    TbOnlyMode = false;
                }
                OnEnabledChanged(value);
            }
        }

        /// <summary>The text boxes take the focus when clicked.</summary>
        public bool TextBoxesSelectionEnabled
        {
            get { return _text1.TabStop; }
            set { _text1.TabStop = value; _text2.TabStop = value; }
        }

        /// <summary>A value is being typed (the mouse does not move the element meanwhile).</summary>
        public bool TbOnlyMode { get; private set; }

        protected abstract bool TbMeasurmentCanBeChanged();

        /// <summary>The element at the distance from the bar's start.</summary>
        protected abstract void TbMeasurmentOnValueChanged(double val);

        protected abstract double GetBarLength();

        protected virtual void OnEnabledChanged(bool enabled)
        {
        }

        /// <summary>Puts the text boxes at the view points (pixels); resetValue keeps what is being typed otherwise.</summary>
        public virtual void UpdatePosition(Vect2 pos1, Vect2 pos2, bool resetValue = true)
        {
            if (!_enabled)
                return;
            Place(_text1, pos1);
            Place(_text2, pos2);
            if (resetValue)
                TbOnlyMode = false;
        }

        private static void Place(TextBox box, Vect2 position)
        {
            if (double.IsNaN(position.x) || double.IsNaN(position.y))
            {
                box.Visible = false;
                return;
            }
            box.Location = new Point((int)position.x - box.Width / 2, (int)position.y - box.Height / 2);
            box.Visible = true;
            box.BringToFront();
        }

        public void SetMeasurment1(double value)
        {
            Set(_text1, value);
        }

        public void SetMeasurment2(double value)
        {
            Set(_text2, value);
        }

        private void Set(TextBox box, double value)
        {
            if (TbOnlyMode && box.Focused)
                return;
            _setting = true;
            box.Text = Math.Round(value).ToString(CultureInfo.CurrentCulture);
            _setting = false;
        }

        /// <summary>A key typed in the view starts typing the first measurement.</summary>
        public void KeyPress(char key)
        {
            if (!_enabled || !TbMeasurmentCanBeChanged())
                return;
            TbOnlyMode = true;
            _text1.Focus();
            _text1.Text = char.IsDigit(key) ? key.ToString() : string.Empty;
            _text1.SelectionStart = _text1.Text.Length;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            double value;
            if (_setting || !TbMeasurmentCanBeChanged() || !double.TryParse(((TextBox)sender).Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return;
            double length = GetBarLength();
            double fromStart = sender == _text1 ? value : length - value;
            if (fromStart < 0 || fromStart > length)
                return;
            TbOnlyMode = true;
            TbMeasurmentOnValueChanged(fromStart);
            _setting = true;
            (sender == _text1 ? _text2 : _text1).Text = Math.Round(sender == _text1 ? length - value : fromStart).ToString(CultureInfo.CurrentCulture);
            _setting = false;
            MeasurementChanged?.Invoke();
            _parent.MeasurementTbEdited();
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
                return;
            e.SuppressKeyPress = true;
            TbOnlyMode = false;
            _control?.Focus();
            _parent.MeasurementTbEditEnd(e.KeyCode == Keys.Enter);
        }

        public void Dispose()
        {
            foreach (TextBox box in new[] { _text1, _text2 })
            {
                _control?.Controls.Remove(box);
                box.Dispose();
            }
        }
    }
}
