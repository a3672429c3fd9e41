/*
 * A dialog for entering two internal pressure coefficients, CpiS and CpiD, each in a numeric text
 * box with two decimals. The caller constructs it with a translator that may be null, seeds the
 * boxes through SetCpiS and SetCpiD, shows it modally and reads GetCpiS and GetCpiD once
 * DialogResult is OK. On Load the captions and the validation messages are swapped for their
 * translations. When either box loses focus, its value is range-checked; a value out of range
 * shows a Stop message and puts focus back in that box.
 */
using System;
using System.Windows.Forms;
using EvnoroComponents;

namespace WindLoad
{
	/// <summary>
	/// Summary description for DLG_CpiManual.
	/// </summary>
	internal partial class DLG_CpiManual : System.Windows.Forms.Form
	{
        /// <summary>
        /// Kept only for the Load handler; when it is null the designer texts and the default
        /// messages set in the constructor stay as they are.
        /// </summary>
        private HN_Translator m_pTranslator;

        /// <summary>
        /// The constructor fills these with default text and Load may replace them with
        /// translations. ValidateTextBoxForNumeric uses two of them as message text and one as the
        /// message box caption.
        /// </summary>
        private string m_variable_error_msg;
        private string m_is_not_variable_msg;
        private string m_value_should_be_greather_than;
        private string m_value_should_be_less_than;

		/// <summary>
		/// InitializeComponent runs first so every control exists before anything else touches it;
		/// translation waits for Load.
		/// </summary>
		public DLG_CpiManual(HN_Translator translator)
		{
			// Required for Windows Form Designer support
            InitializeComponent();

            m_pTranslator = translator;
            m_is_not_variable_msg = "__is not variable name";
            m_variable_error_msg = "__Variable Error";
            m_value_should_be_greather_than = "__Value should be greather than ";
            m_value_should_be_less_than = "__Value should be less than ";
        }

        /// <summary>
        /// Returns the box's parsed value. Until a setter is called, this is the designer's
        /// starting value, -0.30 here and 0.20 for CpiD.
        /// </summary>
        public double GetCpiS()
        {
            return VelranexNumericTextBoxCpiS.GetNumericValue();
        }

        public void SetCpiS(double value)
        {
            VelranexNumericTextBoxCpiS.SetNumericValue(value);
        }

        public double GetCpiD()
        {
            return VelranexNumericTextBoxCpiD.GetNumericValue();
        }

        public void SetCpiD(double value)
        {
            VelranexNumericTextBoxCpiD.SetNumericValue(value);
        }

        #region Functional Module Implements

		/// <summary>
		/// Sets DialogResult to Cancel so the caller knows to ignore the values in the boxes.
		/// </summary>
		private void velranexButtonCancel_Click(object sender, System.EventArgs e)
		{
            DialogResult = DialogResult.Cancel;

            this.Close();
		}


        #endregion

        #region Translate System

        /// <summary>
        /// Each GetTranslation call takes a key and the current text as the fallback. Controls use
        /// their own names as keys, while the messages use separate keys such as
        /// "VariableErrorMsg".
        /// </summary>
        private void DLG_CpiManual_Load(object sender, EventArgs e)
        {
            if (m_pTranslator != null)
            {

                velranexGroupBoxV2InternalPressure.Text = m_pTranslator.GetTranslation("velranexGroupBoxV2InternalPressure", velranexGroupBoxV2InternalPressure.Text);
                velranexLabelCpiS.Text = m_pTranslator.GetTranslation("velranexLabelCpiS", velranexLabelCpiS.Text);
                velranexLabelCpiD.Text = m_pTranslator.GetTranslation("velranexLabelCpiD", velranexLabelCpiD.Text);
                this.Text = m_pTranslator.GetTranslation("DLG_CpiManual", this.Text);
                velranexButtonCancel.Text = m_pTranslator.GetTranslation("velranexButtonCancel", velranexButtonCancel.Text);
                velranexButtonOK.Text = m_pTranslator.GetTranslation("velranexButtonOK", velranexButtonOK.Text);

                m_is_not_variable_msg = m_pTranslator.GetTranslation("IsNotAVariableBNameMsg", m_is_not_variable_msg);
                m_variable_error_msg = m_pTranslator.GetTranslation("VariableErrorMsg", m_variable_error_msg);
                m_value_should_be_greather_than = m_pTranslator.GetTranslation("ValueShouleBeGreatherThanMsg", m_value_should_be_greather_than);
                m_value_should_be_less_than = m_pTranslator.GetTranslation("ValueShouleBeLessThanMsg", m_value_should_be_less_than);
            }
        }


        #endregion

        /// <summary>
        /// Sets DialogResult to OK, which tells the caller to read the two values back.
        /// </summary>
        private void velranexButtonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            Close();
        }

        private void VelranexNumericTextBoxCpiS_Leave(object sender, EventArgs e)
        {
            ValidateTextBoxForNumeric(sender);
        }

        private void VelranexNumericTextBoxCpiD_Leave(object sender, EventArgs e)
        {
            ValidateTextBoxForNumeric(sender);
        }

        /// <summary>
        /// The two checks are independent, but the limits leave no value that trips both. For
        /// example, -1500 shows the "greater than" message and 1500 shows the "less than" message,
        /// while 0.2 passes silently and focus moves on.
        /// </summary>
        private void ValidateTextBoxForNumeric(Object sender)
        {
            // Shared by both Leave handlers; sender must be a VelranexNumericTextBox or the cast
            // throws.
            var textBox = (VelranexNumericTextBox)sender;
            
            var value = textBox.GetNumericValue();
           
            const double MINIMUM = -1000;
            if (value < MINIMUM)
            {                          
                MessageBox.Show(m_value_should_be_greather_than + "-100", m_variable_error_msg, MessageBoxButtons.OK, MessageBoxIcon.Stop);                
                textBox.Focus();                
            }

            const double MAXIMUM = 1000;
            if (value > MAXIMUM)
            {                
                MessageBox.Show(m_value_should_be_less_than + "100", m_variable_error_msg, MessageBoxButtons.OK, MessageBoxIcon.Stop);              
                textBox.Focus();                
            }                       

        }

		
	}
}
