using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.Assembling.Controls
{
    /// <summary>
    /// A slider over a range of whole numbers that calls OnValueChanged with each new value the
    /// user or the code sets.
    /// </summary>
    public class SliderEx : UserControl, ISliderEx
    {
        private readonly TrackBar _trackBar = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None };

        public SliderEx(IContainer container)
        {
            container?.Add(this);
            Controls.Add(_trackBar);
            _trackBar.ValueChanged += (s, e) => OnValueChanged?.Invoke(_trackBar.Value);
        }

        public int Minimum
        {
            get { return _trackBar.Minimum; }
            set { _trackBar.Minimum = value; }
        }

        public int Maximum
        {
            get { return _trackBar.Maximum; }
            set { _trackBar.Maximum = value; }
        }

        public int Value
        {
            get { return _trackBar.Value; }
            set { _trackBar.Value = value; }
        }

        public Action<int> OnValueChanged { get; set; }
    }
}
