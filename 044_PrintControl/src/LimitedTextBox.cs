/*
 * A text box that holds one number within a minimum and maximum, as an integer or a double, and
 * commits typed text only on a plain Return or when the box validates. A successful parse goes
 * through IntValue or DoubleValue, which reformat the text and raise ValueChanged when the value
 * changes. A failed or out-of-range parse quietly restores the text of the current value. Every
 * text change, typed or set in code, raises ContentChanged, and CallValidating lets other code
 * force the same commit as validation.
 */
namespace PrintControl
{
    using Welnevan.Math.LinearAlgebra;
    using System;
    using System.Windows.Forms;

    internal class LimitedTextBox : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Without limits the box accepts the whole double range.
        /// </summary>
        public LimitedTextBox() :this (double.MinValue,double.MaxValue)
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
                        // Integer mode rounds a raised minimum up so the value lands inside it:
                        // minimum 0.5 sets 1.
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
                        // Rounds a lowered maximum down in integer mode: 9.9 sets 9.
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
                m_defaultValue = value;
                // A valid default is applied as the current value straight away, rounded down in
                // integer mode.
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
                // Equal values return early without a range check, a text update or an event.
                if (m_doubleValue == value)
                    return;
                if (value < m_minValue || value > m_maxValue)
                    throw new ArgumentOutOfRangeException();
                m_doubleValue = value;
                // The int copy truncates toward zero and falls back to int.MinValue outside the
                // int range, e.g. 1e10 stores int.MinValue.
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
                // Works in both modes and keeps the double copy equal to the integer.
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

        private void UpdateText()
        {
            // Invariant culture keeps a dot as decimal separator regardless of system settings,
            // matching what ParseDouble reads back.
            this.Text = m_doubleValue.ToString(FormatString, System.Globalization.CultureInfo.InvariantCulture);
        }

        private string FormatString
        {
            get
            {
                // Doubles show up to three rounded decimals: 1.23456 shows as "1.235".
                if (m_fOnlyInteger)
                    return "#######0";
                else
                    return "#######0.###";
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

        public int Timeout
        {
            set
            {
                m_timer.Interval = value;
            }
            get
            {

                return m_timer.Interval;
            }
        }

        public event EventHandler ValueChanged = delegate { };
        public event EventHandler ContentChanged = delegate { };

        public LimitedTextBox(double p_minValue, double p_maxValue)
        {
            m_minValue = p_minValue;
            m_maxValue = p_maxValue;
            this.m_doubleValue = 0;
            // Text starts as "0" to match the initial value.
            Text = "0";
            m_timer = new Timer();
            Timeout = DEFAULT_TIMEOUT;
            m_timer.Stop();
            m_timer.Tick += new EventHandler(TimerElapsed);
        }
        private void TimerElapsed(Object sender, EventArgs e)
        {
            // Each tick stops the timer, so it fires at most once per start.
            this.m_timer.Stop();
        }
        private bool TryParseText()
        {
            if (m_fOnlyInteger)
            {
                return TryParseInteger();
            }
            else
            {
                return TryParseDouble();
            }
        }
        private bool TryParseInteger()
        {
            int value;
            // Bad or out-of-range input reverts the text and leaves the value unchanged.
            if (!ParseInteger(Text, out value) || ((value<m_minValue) || (value > m_maxValue)))
            {
                UpdateText();
                return false;
            }
            IntValue = value;
            return true;
        }
        private bool TryParseDouble()
        {
            double value;
            if (!ParseDouble(Text,out value) ||((value<m_minValue)||(value>m_maxValue)))
            {
                UpdateText();
                return false;
            }
            DoubleValue = value;
            // The second UpdateText normalizes the text even when the value did not change, since
            // DoubleValue then returns early: typing "2.50" over 2.5 leaves "2.5".
            UpdateText();
            return true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // base.OnTextChanged is not called, so only ContentChanged is raised here, including
            // for text set by UpdateText.
            ContentChanged(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A plain Return commits and is not passed to the base, so KeyDown handlers do not see
            // it; other keys go to the base unchanged.
            if ((e.KeyCode == Keys.Return) && (e.Modifiers == 0))
            {
                TryParseText();
            }
            else
                base.OnKeyDown(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            // A Validating handler that sets Cancel stops the commit.
            if (e.Cancel)
                return;           
            TryParseText();
        }
        internal void CallValidating()
        {
            // A fresh CancelEventArgs starts uncancelled, and base.OnValidating still raises
            // Validating, so handlers run before the commit.
            OnValidating(new System.ComponentModel.CancelEventArgs());
        }
        public static bool ParseInteger(string p_text,out int p_rv)
        {
            int value;
            // Integer text allows spaces and a sign but no decimal point, so "4.0" fails and
            // reports -1.
            if (!int.TryParse(p_text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture,out value))
            {
                p_rv = -1;
                return false;
            }
            p_rv = value;
            return true;
        }
        public static bool ParseDouble(string p_text, out double p_rv)
        {
            double value;
            // Commas are read as decimal points, so "0,75" gives 0.75; NumberStyles.Float allows a
            // sign and an exponent but no thousands separators.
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
        
        private Timer m_timer;
        static int DEFAULT_TIMEOUT = 1000;

    }
}
