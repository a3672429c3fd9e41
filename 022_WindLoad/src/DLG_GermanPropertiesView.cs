/*
 * Hosts one of two calculation-method panels, a standard-method view or a simplified-method view,
 * inside panelMain and switches between them when the radio buttons change. Child views are
 * created on first selection, then kept and swapped by adding one to panelMain and removing the
 * other. Each switch raises raise_PropertyChanged with the country id and a method index: 0 for
 * standard, 1 for simplified. The country id picks the translation key for the child view title
 * and whether the simplified option is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WindLoad
{
    partial class DLG_GermanPropertiesView:HN_IView
    {
        /// <summary>
        /// Country id read by the toggle and by Load: 1 uses the comboItemGermanDin title key, 2
        /// uses comboItemGermanEn and hides the simplified option, and other values keep the
        /// untranslated defaults.
        /// </summary>
        protected int mm_iCountryId;
        /// <summary>
        /// Both child views stay null until their method is first selected and are reused after
        /// that, so every use checks for null.
        /// </summary>
        protected DLG_StandardMethodView m_standard_view;
        protected DLG_SimplifiedMethodView m_simplified_view;

        /// <summary>
        /// InitializeComponent checks the standard button before it hooks that button's handler, so
        /// no child view exists yet; the first one is created when MakeTranslation or a radio
        /// change runs the toggle.
        /// </summary>
        public DLG_GermanPropertiesView() 
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
            this.m_simplified_view = null;
            this.m_standard_view   = null;
            this.mm_iCountryId       = 1;
        }

        public override void MakeTranslation(HN_Translator translator)
        {
            this.aim = translator;
            
            // Runs before the label translation, so a child view created now already gets the
            // translator; such a view is translated once inside the toggle and again below.
            this.ToogleCalculationMethodMethod();
            
            this.velranexGroupBoxCalcMethod.Text = translator.GetTranslation("velranexGroupBoxCalcMethod", this.velranexGroupBoxCalcMethod.Text);
            this.velranexRadioButtonStandard.Text = translator.GetTranslation("velranexRadioButtonStandard", this.velranexRadioButtonStandard.Text);
            this.velranexRadioButtonSimplified.Text = translator.GetTranslation("velranexRadioButtonSimplified", this.velranexRadioButtonSimplified.Text);

            if(this.m_standard_view!=null)this.m_standard_view.MakeTranslation(this.aim);
            if(this.m_simplified_view!=null)this.m_simplified_view.MakeTranslation(this.aim);
        }
        /// <summary>The zone chosen in the standard method's panel.</summary>
        public override int GetWindZone()
        {
            if (this.velranexRadioButtonStandard.Checked && this.m_standard_view != null)
                return this.m_standard_view.GetWindZone();
            // Used when the simplified method is selected or no standard view has been created
            // yet.
            return base.GetWindZone();
        }

        /// <summary>
        /// Reads the Checked flags rather than the sender, so both radio handlers can share it. A
        /// view's title and close label are fixed when it is created.
        /// </summary>
        private void ToogleCalculationMethodMethod()
        {
            string verb_view = "_Map";
            string list_param_title = verb_view;
            string title = verb_view;
            string close_button_label = "_Close";
            if (this.aim != null)
            {
                close_button_label = this.aim.GetTranslation("velranexButtonClose", close_button_label);
                if (this.mm_iCountryId == 1)
                {
                    list_param_title = this.aim.GetTranslation("comboItemGermanDin", list_param_title);
                    title = this.aim.GetTranslation("comboItemGermanDin", title);
                }
                if (this.mm_iCountryId == 2)
                {
                    list_param_title = this.aim.GetTranslation("comboItemGermanEn", list_param_title);
                    title = this.aim.GetTranslation("comboItemGermanEn", title);
                }
            }    
            if (this.velranexRadioButtonStandard.Checked)
            {
                if (this.m_standard_view == null)
                {
                    this.m_standard_view = new DLG_StandardMethodView(title, close_button_label);
                    this.m_standard_view.MakeTranslation(this.aim);
                }
                // Matching panelMain's size and anchoring all four sides makes the view follow
                // later resizes.
                this.m_standard_view.Size = this.panelMain.Size;
                this.m_standard_view.Anchor = (AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Bottom);
                this.panelMain.Controls.Add(this.m_standard_view);
                if (this.m_simplified_view != null) this.panelMain.Controls.Remove(this.m_simplified_view);
                this.raise_PropertyChanged(this, new WindLoad.CountryControlEventArgs(this.mm_iCountryId, 0));
            }
            else if (this.velranexRadioButtonSimplified.Checked)
            {
                if (this.m_simplified_view == null)
                {
                    this.m_simplified_view = new DLG_SimplifiedMethodView(list_param_title, close_button_label);
                    this.m_simplified_view.MakeTranslation(this.aim);
                }
                this.m_simplified_view.Size = this.panelMain.Size;
                this.m_simplified_view.Anchor = (AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Bottom);
                this.panelMain.Controls.Add(this.m_simplified_view);
                if (this.m_standard_view != null) this.panelMain.Controls.Remove(this.m_standard_view);
                this.raise_PropertyChanged(this, new WindLoad.CountryControlEventArgs(this.mm_iCountryId, 1));
            }
            else throw new ApplicationException("Bug!");
        }
        private void velranexRadioButtonSimplified_CheckedChanged(object sender, EventArgs e)
        {
            this.ToogleCalculationMethodMethod();
        }
        private void velranexRadioButtonStandard_CheckedChanged(object sender, EventArgs e)
        {
            this.ToogleCalculationMethodMethod();
        }
        private void DLG_GermanPropertiesView_Load(object sender, EventArgs e)
        {
            // With country id 2 only the standard method is offered.
            if (this.mm_iCountryId == 2)
            {
                this.velranexRadioButtonSimplified.Visible = false;
            }
            else
            {
                this.velranexRadioButtonSimplified.Visible = true;
            }
        }
    }
}
