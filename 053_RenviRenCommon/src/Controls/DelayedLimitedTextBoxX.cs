/*
 * A numeric text box that holds a double or integer value inside a min/max range, and commits
 * typed text only at set moments: on Enter, when validation runs as focus leaves, or on a one-shot
 * timer tick. Key presses only mark the text as pending. TryParseText then parses the text with
 * invariant culture and checks the range. Valid input goes through the DoubleValue or IntValue
 * setters, which reformat Text and raise ValueChanged; bad input is rejected by reverting Text.
 * SetterCommand fires only after a commit from typed text, and a guard flag stops the three
 * triggers from starting a second parse while one is running.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using DevComponents.DotNetBar.Controls;
using Welnevan.Math;

namespace RenviRen.Common.Controls
{
    public class DelayedLimitedTextBoxX : TextBoxX
    {
        /// <summary>
        /// Timer interval in milliseconds, set in the constructor; OnEnter later replaces it with
        /// mAutoUpdateDelayValue converted to milliseconds.
        /// </summary>
        private static int DEFAULT_TIMEOUT = 1000;
        private double m_minValue;
        private double m_maxValue;
        private double m_defaultValue;
        private bool m_fOnlyInteger = false;
        private double m_doubleValue = 0.0;
        private int m_intValue = 0;

        /// <summary>
        /// Set by any non-Enter key press and cleared after a successful parse, so the timer and
        /// validation only parse text that was edited.
        /// </summary>
        private bool NeedParse = false;

        public delegate bool UdpateValue();

        /// <summary>
        /// Re-entrancy guard: TryParseText can show a modal MessageBox, which pumps messages, so
        /// another Enter or timer tick could otherwise start a nested parse.
        /// </summary>
        private bool mUnderParse = false;
        private System.Windows.Forms.Timer m_timer;

        /// <summary>
        /// Integer mode shows whole numbers only; double mode shows up to three decimals, e.g.
        /// 3.14159 becomes "3.142" and 2.5 stays "2.5".
        /// </summary>
        private String FormatString
        {
            get 
            { 
                if(m_fOnlyInteger) return "#######0";
                return "#######0.###";
            }
        }

        public double MinValue
        {
            get { return m_minValue; }
            // If the new minimum lies above the current value, the value is pulled up to it.
            // Integer mode rounds up, e.g. min 2.3 gives IntValue 3, because the DoubleValue
            // setter throws in that mode.
            set 
            {
                if (value > m_maxValue) throw new ArgumentOutOfRangeException();
                m_minValue = value;

                if (m_doubleValue < m_minValue)
                {
                    if (m_fOnlyInteger)
                        IntValue = (int)Math.Ceiling(m_minValue);
                    else 
                        DoubleValue = m_minValue;
                }            
            }
        }
        
        public double MaxValue
        {
            get { return m_maxValue; }
            // Mirror of MinValue: a value above the new maximum is pulled down, and integer mode
            // rounds down, e.g. max 7.8 gives 7.
            set
            {
                if (value < m_minValue) throw new ArgumentOutOfRangeException();
                m_maxValue = value;


                if (m_doubleValue > m_maxValue)
                {
                    if(m_fOnlyInteger)
                        IntValue = (int)Math.Floor(m_maxValue);
                    else
                        DoubleValue = m_maxValue;
                }            
            }
        }

        public double DefaultValue
        {
            get { return m_defaultValue; }
            // Besides storing the default, this makes it the current value (floored in integer
            // mode, e.g. 4.9 becomes 4), raising ValueChanged unless the value is already equal.
            set 
            {
                if (value < m_minValue) throw new ArgumentOutOfRangeException();
                if (value > m_maxValue) throw new ArgumentOutOfRangeException();
                m_defaultValue = value;

                if (m_fOnlyInteger) IntValue = (int)Math.Floor(m_defaultValue);
                else DoubleValue = m_defaultValue;
            }
        }

        public bool OnlyInteger
        {
            get { return m_fOnlyInteger; }
            // Only switches the flag; the new format and parser take effect at the next UpdateText
            // or parse.
            set { m_fOnlyInteger = value; }
        }

        public int Timeout
        {
            get
            {
                return m_timer.Interval;
            }
            set
            {
                if (m_timer.Interval != value)
                {
                    m_timer.Interval = value;
                }
            }
        }

        /// <summary>
        /// When false, every committed parse re-stores the value and fires ValueChanged and
        /// SetterCommand even if the number did not change.
        /// </summary>
        bool mEqualityCheck = true;
        public bool EqualityCheck
        {
            get { return mEqualityCheck; }
            set { mEqualityCheck = value; }
        }


        /// <summary>
        /// The empty delegates let the events be raised without a null check. Both raise sites pass
        /// null EventArgs.
        /// </summary>
        public event EventHandler ValueChanged = delegate { };
        public event EventHandler ContentChanged = delegate {};
        public event EventHandler SetterCommand = delegate { };

        /// <summary>
        /// Text is built before the timer exists. The timer must be created before Timeout is
        /// assigned, because that property reads m_timer.
        /// </summary>
        public DelayedLimitedTextBoxX(double p_minValue, double p_maxValue)
        {
            m_minValue = p_minValue;
            m_maxValue = p_maxValue;
            m_doubleValue = 0.0;
            UpdateText();

            m_timer = new Timer();
            Timeout = DEFAULT_TIMEOUT;
            m_timer.Stop();
            m_timer.Tick += new EventHandler(TimerElapsed);
        }

        /// <summary>
        /// Chains to the full double range; the parameterless and container constructors leave
        /// mUpdateValue null.
        /// </summary>
        public DelayedLimitedTextBoxX() : this(double.MinValue, double.MaxValue)
        {
            InitializeComponent();
            mUpdateValue = null;
        }

        private int mAutoUpdateDelayValue = 1;     // [sec]

        public DelayedLimitedTextBoxX(
            IContainer container)
            : this(double.MinValue, double.MaxValue)
        {
            // Adding to the container ties this control's lifetime to the container's disposal.
            container.Add(this);

            InitializeComponent();

            mUpdateValue = null;
        }

        public DelayedLimitedTextBoxX(
            IContainer container,
            UdpateValue pUpdateValue)
            : this(double.MinValue, double.MaxValue)
        {
            container.Add(this);

            InitializeComponent();

            mUpdateValue = pUpdateValue;
        }

        /// <summary>
        /// Consulted only in double mode. It is called without the parsed number, and its true or
        /// false answer alone decides whether the value is stored.
        /// </summary>
        public UdpateValue mUpdateValue;
        private bool mAutoUpdate = false;

        /// <summary>
        /// The guard is raised for the whole parse, including any warning box shown by
        /// TryParseDouble.
        /// </summary>
        private bool TryParseText()
        {
            this.mUnderParse = true;
            bool rvBool = false;

            if (m_fOnlyInteger)
            {
                rvBool = TryParseInteger();
            }
            else
            {
                rvBool = TryParseDouble();
            }

            this.mUnderParse = false;
            return rvBool;
        }//private bool TryParseText()

        private bool TryParseInteger()
        {

            int tempValue;
            // No message is shown in integer mode; bad or out-of-range text is silently replaced
            // by the stored value.
            if (!ParseInteger(this.Text, out tempValue)
                || tempValue < m_minValue
                || tempValue > m_maxValue)
            {
                UpdateText();
                return false;
            }

            // set IntValue raise [ValueChanged] event and update Text.
            if (IntValue != tempValue || !mEqualityCheck)
            {
                IntValue = tempValue;
                SetterCommand.Invoke(this, null);
            }

            NeedParse = false;
            return true;
        }

        private bool TryParseDouble()
        {
            double tempValue;

            // NaN fails both range comparisons, so with an unbounded range it would pass this
            // check.
            if (!ParseDouble(this.Text, out tempValue)
                || tempValue < m_minValue
                || tempValue > m_maxValue)
            {
                // errMsg.
                MessageBox.Show(
                    FrameworkLocalization.Instance["LimitedTBValueOutOfRange"] + "\n"
                    + string.Format("{0} [{1},{2}]", FrameworkLocalization.Instance["LimitedTBRange"], m_minValue, m_maxValue),
                    FrameworkLocalization.Instance["LimitedTBWarning"],
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                UpdateText();
                return false;
            }

            if (mUpdateValue == null)
            {
                if (DoubleValue != tempValue || !mEqualityCheck)
                {
                    // set DoubleValue raise [ValueChanged] event and update Text.
                    DoubleValue = tempValue;
                    SetterCommand.Invoke(this, null);
                }
            }
            else
            {
                // If the callback returns false, nothing is stored and no event fires, but
                // NeedParse is still cleared below.
                if (mUpdateValue())
                {
                    // set DoubleValue raise [ValueChanged] event and update Text.
                    DoubleValue = tempValue;

                    SetterCommand.Invoke(this, null);
                }
            }
            NeedParse = false;
            return true;
        }

        private void UpdateText()
        {
            // Text is always rebuilt from m_doubleValue with invariant formatting, so a rejected
            // entry reverts to the last accepted value.
            this.Text = m_doubleValue.ToString(FormatString, CultureInfo.InvariantCulture);
        }

        public double DoubleValue
        {
            get { return m_doubleValue; }
            set
            {
                // Integer mode must be set through IntValue instead.
                if (m_fOnlyInteger) throw new InvalidOperationException();
                if (mEqualityCheck && m_doubleValue == value) return;

                // The bounds are checked through ApproximateComparer rather than plain comparison,
                // so the result follows that comparer's rules.
                if (ApproximateComparer.Default.IsLess(value, m_minValue)
                    || ApproximateComparer.Default.IsGreater(value, m_maxValue))
                {
                    throw new ArgumentOutOfRangeException();
                }

                m_doubleValue = value;
                // The cached integer truncates toward zero, e.g. 3.7 gives 3 and -3.7 gives -3.
                // Values outside the open Int32 range, such as 3e10, give Int32.MinValue.
                if (m_doubleValue > Int32.MinValue && m_doubleValue < Int32.MaxValue)
                {
                    m_intValue = (int)m_doubleValue;
                }
                else
                {
                    m_intValue = Int32.MinValue;
                }
                UpdateText();
                ValueChanged(this, null);
            }
        }

        public int IntValue
        {
            get { return m_intValue; }
            // Allowed in both modes; it keeps m_doubleValue in step so UpdateText shows the same
            // number.
            set
            {
                if (mEqualityCheck && m_intValue == value) return;
                if (value < m_minValue
                    || value > m_maxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }

                m_intValue = value;
                m_doubleValue = value;
                UpdateText();
                ValueChanged(this, null);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Enter commits at once. Any other key only marks the text pending, since the
            // character is not yet in Text when KeyDown fires.
            if (e.KeyCode == Keys.Return)
            {
                if (!mUnderParse)
                    TryParseText();
            }
            else
            {
                if (mAutoUpdate)
                {
                    if (!m_timer.Enabled)
                    {
                        m_timer.Enabled = true;
                    }
                    else
                    {
                        // Disabling and re-enabling restarts the countdown, so the tick comes only
                        // after typing pauses for a full interval.
                        m_timer.Enabled = false;
                        m_timer.Enabled = true;
                    }
                }
                NeedParse = true;
            }
        }

        private void TimerElapsed(object sender, EventArgs e)
        {
            // Stopped first so the timer acts as a one-shot until the next key press rearms it.
            m_timer.Enabled = false;
            if (NeedParse)
            {
                if (!mUnderParse)
                    TryParseText();
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // Skipped if the base or a handler already cancelled. Invalid text is reverted rather
            // than used to cancel focus change.
            if (e.Cancel) return;

            if (NeedParse)
            {
                if (!mUnderParse)
                    TryParseText();
            }

        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            Timeout = mAutoUpdateDelayValue * 1000;

        }//protected override void OnEnter(EventArgs e)

        /// <summary>
        /// NumberStyles.Integer accepts whitespace and a leading sign but no decimal point, so
        /// "12.0" fails. On failure the out value is forced to -1.
        /// </summary>
        public bool ParseInteger(string p_text, out int p_rv)
        {
            if (!int.TryParse(p_text, NumberStyles.Integer, CultureInfo.InvariantCulture, out p_rv))
            {
                p_rv = -1;
                return false;
            }
            return true;
        }


        public bool ParseDouble(string p_text, out double p_rv)
        {
            // Commas become dots, so "3,5" parses as 3.5, but "1,234.5" becomes "1.234.5" and
            // fails.
            if (!double.TryParse(p_text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out p_rv))
            {
                p_rv = -1;
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container and the components it holds, including any container
            // passed to the constructors.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private IContainer components;

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
        
    }
}
