using System;
using Kernel.dotnet;
using System.Windows.Forms;

namespace Presentation.Winforms
{
    /// <summary>
    /// Form that relay the panel Errors group and wrap it in a form.
    /// </summary>
    public partial class ErrorPanelForm : Form
    {
        /// <summary>
        /// Construtor of the form with the exceptions to be lated by the panel
        /// </summary>
        /// <param name="errors"></param>
        /// <param name="canEditReport"></param>
        public ErrorPanelForm(M_Error errors, bool canEditReport)
        {
            InitializeComponent();
            // Duplicates are removed before GetErrors, so the panel only receives the reduced
            // list.
            errors.RemoveDuplicateError();
            this.errorPanel.Errors = errors.GetErrors();
            HN_Localization loc = new HN_Localization("REPORT_GEN");
            Text = loc.Translate((int)REPORT_GEN_ELEMENT.ERRORS_FORM_TITLE, "__Errors have been found in the report. Fix them through the editor");
            // Without edit rights only the close button remains, so the form can then only return
            // Cancel.
            btnOpenReport.Visible = canEditReport;
        }

        /// <summary>
        /// Form quit button clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormQuitButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Open report button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenReportButtonClick(object sender, EventArgs e)
        {
            // OK tells the caller the user asked to open the report generator, while the quit
            // button returns Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
