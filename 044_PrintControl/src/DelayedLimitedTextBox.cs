/*
 * A text box that holds one number within a minimum and maximum, either as an integer or as a
 * double, and commits typed text to it after a delay. Keys other than a plain Return mark the text
 * as pending and, when AutoUpdate is on, restart a one-shot timer. The number is parsed when the
 * timer fires, when Return is pressed, or when the box validates. A successful parse goes through
 * IntValue or DoubleValue, which reformat the text and raise ValueChanged, and raises
 * SetterCommand when the value changed. mUnderParse keeps these three paths from starting a parse
 * while one is running.
 */
namespace PrintControl
{
    using Welnevan.Math.LinearAlgebra;
    using System;
    using System.Windows.Forms;

    internal class DelayedLimitedTextBox : System.Windows.Forms.TextBox
    {
        public DelayedLimitedTextBox() :this (double.MinValue,double.MaxValue)
        {
        }

        public double MinValue
        {
            get
            {
                return m_minValue;
            }
            set
            {
                if (value > m_maxValue)
                    throw new ArgumentOutOfRangeException();
                m_minValue = value;
                if (m_doubleValue < m_minValue)
                {
                    if (m_fOnlyInteger)
                    {
                        // Raising the minimum pulls a lower value up; integer mode rounds up so
                        // the result stays in range, e.g. a minimum of 2.3 sets the value to 3.
                        IntValue = (int)Math.Ceiling(m_minValue);
                    }
                    else
                    {
                        DoubleValue = m_minValue;
                    }
                }
            }
        }
        public double MaxValue
        {
            get
            {
                return m_maxValue;
            }
            set
            {
                if (value < m_minValue)
                    throw new ArgumentOutOfRangeException();
                m_maxValue = value;
                if (m_doubleValue > m_maxValue)
                {
                    if (m_fOnlyInteger)
                    {
                        // Lowering the maximum pulls a higher value down, rounding down in integer
                        // mode: a maximum of 7.8 sets 7.
                        IntValue = (int)Math.Floor(m_maxValue);
                    }
                    else
                    {
                        DoubleValue = m_maxValue;
                    }
                }
            }
        }

        public double DefaultValue
        {
            get
            {
                return m_defaultValue;
            }
            set
            {
                if (value < m_minValue)
                    throw new ArgumentOutOfRangeException();
                if (value > m_maxValue)
                    throw new ArgumentOutOfRangeException();
                // The default must lie in range and becomes the current value at once, rounded
                // down in integer mode, e.g. 4.9 sets 4.
                m_defaultValue = value;
                if (m_fOnlyInteger)
                {
                    IntValue = (int)Math.Floor(m_defaultValue);
                }
                else
                {
                    DoubleValue = m_defaultValue;
                }
            }
        }

        public bool OnlyInteger
        {
            get
            {
                return m_fOnlyInteger;
            }
            set
            {
                m_fOnlyInteger = value;
            }
        }

        public double DoubleValue
        {
            get
            {
                return m_doubleValue;
            }
            set
            {
                if (m_fOnlyInteger)
                    throw new InvalidOperationException();
                // An equal value returns before the range check and raises no event.
                if (m_doubleValue == value)
                    return;
                if (value < m_minValue || value > m_maxValue)
                    throw new ArgumentOutOfRangeException();
                m_doubleValue = value;
                // The integer copy truncates toward zero, 3.7 giving 3 and -3.7 giving -3; a value
                // outside the int range stores int.MinValue instead.
                if ((m_doubleValue > int.MinValue) && (m_doubleValue < int.MaxValue))
                    m_intValue = (int)m_doubleValue;
                else
                    m_intValue = int.MinValue;
                UpdateText();
                ValueChanged(this, null);
            }
        }

        public int IntValue
        {
            get
            {
                return m_intValue;
            }
            set
            {
                if (m_intValue == value)
                    return;
                if (value < m_minValue || value > m_maxValue)
                    throw new ArgumentOutOfRangeException();
                m_intValue = value;
                m_doubleValue = value;
                UpdateText();
                ValueChanged(this, null);
            }
        }

        /// <summary>
        /// Up to three decimals are shown, rounded, e.g. 2.34567 becomes "2.346" and 2.5 stays
        /// "2.5".
        /// </summary>
        private string FormatString
        {
            get
            {
                // The zero digit makes a value of 0 format as "0".
                if (m_fOnlyInteger)
                    return "#######0";
                else
                    return "#######0.###";
            }
        }

        public int Timeout
        {
            set
            {
                if (m_timer.Interval != value)
                    m_timer.Interval = value;
            }
            get
            {

                return m_timer.Interval;
            }
        }
        public event EventHandler ValueChanged = delegate { };
        public event EventHandler ContentChanged = delegate { };
        /// <summary>
        /// SetterCommand is raised only from parsing typed text, never from setting a value in
        /// code.
        /// </summary>
        public event EventHandler SetterCommand = delegate { };

        public DelayedLimitedTextBox(double p_minValue, double p_maxValue)
        {
            m_minValue = p_minValue;
            m_maxValue = p_maxValue;
            this.m_doubleValue = 0;
            m_timer = new Timer();
            Timeout = DEFAULT_TIMEOUT;
            m_timer.Stop();
            m_timer.Tick += new EventHandler(TimerElapsed);
        }
        private bool TryParseText()
        {
            // The flag spans the whole parse, including the value setters' events and the warning
            // dialog, during which the timer or validation could fire again.
            mUnderParse = true;
            bool rTryReturn;
            if (m_fOnlyInteger)
            {
                rTryReturn=TryParseInteger();
            }
            else
            {
                rTryReturn =TryParseDouble();
            }
            mUnderParse = false;
            return rTryReturn;
        }
        private bool TryParseInteger()
        {
            int value;
            // Bad or out-of-range text is silently replaced by the current value; NeedParse stays
            // set, so a later parse reads that restored text and changes nothing.
            if (!ParseInteger(Text, out value) || ((value<m_minValue) || (value > m_maxValue)))
            {
                UpdateText();
                return false;
            }
            if (IntValue!=value)
            {
                IntValue = value;
                SetterCommand(this, null);
            }
            NeedParse = false;
            return true;
        }
        private bool TryParseDouble()
        {
            double value;
            if (!ParseDouble(Text,out value) ||((value<m_minValue)||(value>m_maxValue)))
            {
                // Unlike the integer path, a failing double shows a warning built from the static
                // texts and the allowed range before the text is restored.
                System.Windows.Forms.MessageBox.Show(valueOutOfRangeMsg + "\n" + string.Format(rangeMsg + " [{0},{1}]", m_minValue, m_maxValue), warningMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                UpdateText();
                return false;
            }
            if (DoubleValue!=value)
            {
                DoubleValue = value;
                SetterCommand(this, null);
            }
            NeedParse = false;
            return true;
        }
        private void UpdateText()
        {
            Text = m_doubleValue.ToString(FormatString, System.Globalization.CultureInfo.InvariantCulture);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // base.OnKeyDown runs first, so KeyDown handlers see the key before any parse; a plain
            // Return parses at once, while Shift+Return and other keys do not.
            if ((e.KeyCode == Keys.Return) && (e.Modifiers == 0))
            {
                if (!mUnderParse)
                    TryParseText();
            }
            else
            {
                if(MainForm.Framework.AutoUpdate)
                {
                    if (!m_timer.Enabled)
                        m_timer.Enabled = true;
                    else
                    {
                        // Disabling and re-enabling restarts the countdown, so the parse comes one
                        // Timeout after the last key, e.g. 1000 ms after typing stops.
                        m_timer.Enabled = false;
                        m_timer.Enabled = true;
                    }
                }
                 // Set even with AutoUpdate off, so validation still commits the typed text.
                 NeedParse = true;
            }
        }
        private void TimerElapsed(Object sender, EventArgs e)
        {
            m_timer.Enabled = false;
            if (NeedParse && !mUnderParse)
            {
                TryParseText();
            }
        }
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            if (e.Cancel)
                return;           
            if (NeedParse && !mUnderParse)
            {
                    TryParseText();
            }
        }
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
                // AutoUpdateDelayValue is treated as seconds: 2 gives an interval of 2000 ms,
                // replacing the 1000 ms default each time the box gains focus.
                this.Timeout = MainForm.Framework.AutoUpdateDelayValue*1000;
        }
        public bool ParseInteger(string p_text,out int p_rv)
        {
            int value;
            // NumberStyles.Integer accepts surrounding spaces and a leading sign but no decimal
            // point or group separators, so "3.0" fails; failures report -1.
            if (!int.TryParse(p_text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture,out value))
            {
                p_rv = -1;
                return false;
            }
            p_rv = value;
            return true;
        }
        public bool ParseDouble(string p_text, out double p_rv)
        {
            double value;
            // Commas are turned into dots first, so "2,5" reads as 2.5 while "1,000.5" fails;
            // NumberStyles.Float also accepts exponents such as "1e3".
            if (!double.TryParse(p_text.Replace(',','.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture,out value))
            {
                p_rv = -1.0;
                return false;
            }
            p_rv = value;
            return true;
        }
        double m_minValue;
        double m_maxValue;
        double m_defaultValue;
        bool m_fOnlyInteger;
        double m_doubleValue;
        int m_intValue;
        private bool NeedParse;
        private bool mUnderParse;
        private Timer m_timer;
        public delegate bool UdpateValue();

        public static string warningMsg;
        public static string valueOutOfRangeMsg;
        public static string rangeMsg;

        static int DEFAULT_TIMEOUT = 1000;

    }
}
