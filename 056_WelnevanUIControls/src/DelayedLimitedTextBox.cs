using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// A LimitedTextBox that also takes typed text over by itself: Timeout milliseconds after the
    /// last key, the text is parsed as on Return.
    /// </summary>
    public class DelayedLimitedTextBox : LimitedTextBox
    {
        private readonly Timer _delay = new Timer();

        public DelayedLimitedTextBox() : this(double.MinValue, double.MaxValue)
        {
        }

        public DelayedLimitedTextBox(double p_minValue, double p_maxValue) : base(p_minValue, p_maxValue)
        {
            _delay.Tick += (sender, e) =>
            {
                _delay.Stop();
                CallValidating();
            };
        }

        public DelayedLimitedTextBox(IContainer container) : this()
        {
            container.Add(this);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            _delay.Stop();
            if (e.KeyCode != Keys.Return)
            {
                _delay.Interval = Timeout;
                _delay.Start();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _delay.Dispose();
            base.Dispose(disposing);
        }
    }
}
