/*
 * Asks the user to pick a permanent-data ID with an embedded SelectIDUserControl and localizes its
 * texts. The constructor sets the control's type, the window title and the label. The Set methods
 * pass options on to that control, and GetText reads the chosen value back from it. OK and Cancel
 * close the dialog with their DialogResult.
 */
using System.Windows.Forms;
using Kernel.dotnet;

namespace Presentation.Winforms
{
    public partial class SelectIDForm : Form
    {
        public SelectIDForm(ePermanentData type, string caption)
        {
            InitializeComponent();

            selectIDUC.SetType(type, null);

            // HMICONFIG uses the fixed message id 1005 with the brand name filled in; every other
            // type uses its own enum value as the id and its name as the fallback text.
            if (type == ePermanentData.HMICONFIG)
                this.Text = HN_Localization.Translate("DBO_NAME", 1005, "__Configuration {0}", HN_Utils.GetBrand());
            else
                this.Text = HN_Localization.Translate("DBO_NAME", (int)type, type.ToString());

            // A null or empty caption falls back to the localized default label.
            if (string.IsNullOrEmpty(caption))
                lSelectPermanentData.Text = HN_Localization.Translate("REPORT_GEN", (int)REPORT_GEN_ELEMENT.SELECT_ID_FORM_TITLE, "__Select permanent data");
            else
                lSelectPermanentData.Text = caption;

            btnOK.Text = HN_Localization.Translate("REPORT_GEN", (int)REPORT_GEN_ELEMENT.SELECT_ID_FORM_OK_BUTTON, "__Ok");
            btnCancel.Text = HN_Localization.Translate("REPORT_GEN", (int)REPORT_GEN_ELEMENT.SELECT_ID_FORM_CANCEL_BUTTON, "__Cancel");
        }

        public void SetShowSearchButton(bool show)
        {
            selectIDUC.ShowSearchButton = show;
        }
        public void SetShowClearButton(bool show)
        {
            selectIDUC.ShowClearButton = show;
        }
        public void SetGroupName(H_DbIdPtr groupName)
        {
            selectIDUC.GroupName = groupName;
        }
        public void SetDefaultValue(string defaultValue)
        {
            selectIDUC.SetDefaultValue(defaultValue);
        }
        public string GetText()
        {
            return selectIDUC.GetText();
        }
    }
}
