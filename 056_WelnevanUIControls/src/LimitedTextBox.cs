using System;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace Welnevan.UIControls
{
	using Math = System.Math;

	/// <summary>
	/// Numeric text box that keeps its value within MinValue..MaxValue and only commits typed text
	/// on Return or validation; rejected text is replaced by the last committed value.
	/// </summary>
	public class LimitedTextBox : System.Windows.Forms.TextBox
	{
		private static int DEFAULT_TIMEOUT = 1000;
		#region Members

		private double m_minValue;
		private double m_maxValue;
		private double m_defaultValue;
		private bool m_fOnlyInteger;

		private double m_doubleValue;
		private int m_intValue;

		private System.Windows.Forms.Timer m_timer;
		private System.ComponentModel.IContainer components;
		#endregion
		#region Properties

		/// <summary>
		/// Integer mode formats positive and negative values without decimals and zero as "0";
		/// double mode shows at most three decimals, e.g. 2.5 -&gt; "2.5", 0 -&gt; "0".
		/// </summary>
		private string FormatString { 
			get {
				if (m_fOnlyInteger)
					return "" + 
						new string('#', 8) + ";" +
						"-" + new string('#', 8) + ";" +
						"0";

				else
					return "" +
						new string('#', 7) + "0." + new string('#', DecimalPrecision);
			}			
		}
		
		public double MinValue
		{
			get { return m_minValue; }
			set
			{
				// Compared against the current maximum, so when widening the range upward set
				// MaxValue before MinValue.
				if (value > m_maxValue)
					throw new ArgumentOutOfRangeException();

				m_minValue = value;

				// Ensure there is not old value below the new minValue
				if( m_doubleValue < m_minValue)
				{
					// Integer mode rounds up so the stored value stays at or above the new
					// minimum, e.g. 2.3 -> 3.
					if (m_fOnlyInteger)
						IntValue = (int)Math.Ceiling(m_minValue);

					else
						DoubleValue = m_minValue;
				}
			}
		}

		public double MaxValue {
			get { return m_maxValue; }
			set
			{
				if (value < m_minValue)
					throw new ArgumentOutOfRangeException();
				
				m_maxValue = value;
				
				// Ensure there is not old value above the new maxValue
				if (m_doubleValue > m_maxValue)
				{
					// Integer mode rounds down so the value stays at or below the new maximum,
					// e.g. 7.8 -> 7.
					if (m_fOnlyInteger)
						IntValue = (int)Math.Floor(m_maxValue);

					else
						DoubleValue = m_maxValue;
				}
			}
		}

		public double DefaultValue {
			get { return m_defaultValue; }
			set
			{
				if (value < m_minValue)
					throw new ArgumentOutOfRangeException();

				if (value > m_maxValue)
					throw new ArgumentOutOfRangeException();

				m_defaultValue = value;

				// Setting the default also replaces the current value, raising ValueChanged if it
				// differs.
				if (m_fOnlyInteger)
					IntValue = (int) Math.Floor(m_defaultValue);

				else
					DoubleValue = m_defaultValue;
			}
		}


		public double DoubleValue {
			get { return m_doubleValue; }
			set
			{
				// Throws in integer mode; use IntValue there.
				if( m_fOnlyInteger )
					throw new InvalidOperationException();

				// An equal value returns early, so ValueChanged and the text refresh are skipped.
				if ( EqualityCheck && m_doubleValue == value )
					return;

				if (value < m_minValue || value > m_maxValue)
					throw new ArgumentOutOfRangeException();
				

				m_doubleValue = value;

				// Convert double value to int value 
				// If the value is too big, set it to minimum int32 value
				if (m_doubleValue > Int32.MinValue && m_doubleValue < Int32.MaxValue)
					m_intValue = (int) m_doubleValue;
				else
					m_intValue = Int32.MinValue;

				// Text is refreshed before listeners run, so handlers see the formatted value.
				UpdateText();

				ValueChanged(this, null);
			}
		}

		public int IntValue {
			get { return m_intValue; }
			set 
			{
				if ( EqualityCheck && m_intValue == value )
					return;

				// The int is compared as a double against the limits, so fractional limits apply
				// directly.
				if ( value < m_minValue || value > m_maxValue)
					throw new ArgumentOutOfRangeException();

				m_intValue = value;
				m_doubleValue = value;

				UpdateText();

				ValueChanged(this, null);
			}
		}

		void UpdateText()
		{
			Text = m_doubleValue.ToString(FormatString, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// With the check on (the default), setting the value the box already holds changes
		/// nothing and raises no ValueChanged.
		/// </summary>
		public bool EqualityCheck { get; set; } = true;

		/// <summary>
		/// The number of decimals a double value is shown with.
		/// </summary>
		public int DecimalPrecision { get; set; } = 3;

		public bool OnlyInteger {
			get { return m_fOnlyInteger; }
			set {
				m_fOnlyInteger=value;
			}
		}

		public int Timeout {
			get { return m_timer.Interval; }
			set { m_timer.Interval = value; }
		}
		#endregion
		#region Events

		/// <summary>
		/// Empty delegates let the events be raised without a null check.
		/// </summary>
		public event EventHandler ValueChanged = delegate { };

		public event EventHandler ContentChanged = delegate { };
		#endregion
		#region Methoden
		/// <summary>
		/// Without limits the range spans every double; the initial value 0 lies inside it.
		/// </summary>
		public LimitedTextBox() : this(Double.MinValue, Double.MaxValue)
		{ 
		}

		/// <summary>
		/// The limits are stored directly, so p_minValue greater than p_maxValue is not rejected
		/// here.
		/// </summary>
		public LimitedTextBox(double p_minValue, double p_maxValue)
		{
			m_minValue = p_minValue;
			m_maxValue = p_maxValue;
			m_doubleValue = 0;

			UpdateText();

			//
			// Timer for value check
			//
			m_timer = new Timer();
			this.Timeout = DEFAULT_TIMEOUT;
			m_timer.Stop();
			m_timer.Tick += new EventHandler(TimerElapsed);
		}

		void TimerElapsed(object sender, EventArgs e)
		{
			m_timer.Stop();
		}

		bool TryParseText()
		{
			if( m_fOnlyInteger )
				return TryParseInteger();
			else
				return TryParseDouble();
		}

		bool TryParseInteger()
		{
			int intValue;
			// Out-of-range or unparsable text restores the displayed value from the last committed
			// one.
			if (!ParseInteger( Text, out intValue ) || intValue < m_minValue || intValue > m_maxValue ) {
				UpdateText();
				return false;
			}

			// Raises ValueChanged only if the parsed number differs from the current one.
			IntValue = intValue;
			

			return true;
		}

		private bool ParseInteger( string p_text, out int p_rv )
		{
			int result;
			if ( !int.TryParse( p_text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result ) ) {
				p_rv = -1;
				return false;
			}
			else {
				p_rv = result;
				return true;
			}
		}

		// Versucht den String (Text) in einen double-Wert umzuwandeln
		// Ist das nicht der Fall oder wenn der Wert dabei over oder underflowed,
		// wird der Text auf der letzten gültigen Wert zurückgesetzt
		bool TryParseDouble()
		{
			double doubleValue;
			if (!ParseDouble( Text, out doubleValue ) || doubleValue < m_minValue || doubleValue > m_maxValue ) {
				UpdateText();
				return false;
			}
			DoubleValue = doubleValue;

			// Reformats even when the value is unchanged, so "1,50" is normalised to "1.5".
			UpdateText();
			return true;
		}

		private bool ParseDouble( string p_text, out double p_rv )
		{
			double result;
			// Comma is treated as a decimal point so both separators are accepted under the
			// invariant culture.
			if ( !double.TryParse( p_text.Replace( ',', '.' ), NumberStyles.Float, CultureInfo.InvariantCulture, out result ) ) {
				p_rv = -1;
				return false;
			}
			else {
				p_rv = result;
				return true;
			}
		}

		/// <summary>
		/// The base is not called, so the standard TextChanged event is never raised; subscribe to
		/// ContentChanged.
		/// </summary>
		protected override void OnTextChanged( EventArgs e )
		{
			ContentChanged( this, e );
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			// Plain Return commits the text and is not passed to the base, so other handlers never
			// see it.
			if( ( e.KeyCode == Keys.Return ) && ( e.Modifiers == Keys.None ) ) {
				TryParseText();
			}
			else
				base.OnKeyDown(e);
		}

		protected override void OnValidating( CancelEventArgs e )
		{
			base.OnValidating( e );
			// Parsing is skipped when a Validating handler already cancelled.
			if( e.Cancel )
				return;

			TryParseText();
		}

		internal void CallValidating()
		{
			OnValidating( new CancelEventArgs() );
		}
		#endregion
		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion
	}
}
