using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The editors of a form language text: the text editor, or the kernel's report generator.</summary>
    public partial class HN_FormLanguageText
    {
        /// <summary>Edits the text; confirmed, it is stored.</summary>
        private unsafe E_DB_ACCESS EditAsciiText()
        {
            _pFormLanguageText = (HP_FormLanguageText*)GetHPObject();
            using (Dlg_WF_RtfEditor editor = new Dlg_WF_RtfEditor(_pFormLanguageText))
            {
                if (editor.ShowDialog() != DialogResult.OK)
                {
                    return E_DB_ACCESS.READ_ONLY;
                }
            }
            SaveVELRANEXObjectToDB(true);
            return E_DB_ACCESS.E_DB_ACCESS_OK;
        }

        /// <summary>A WYSIWYG report is edited in the kernel's report generator.</summary>
        private unsafe E_DB_ACCESS EditWYSIWYGReport()
        {
            _pFormLanguageText = (HP_FormLanguageText*)GetHPObject();
            return global::Module1.FormLanguageText_EditReport(_pFormLanguageText) ? E_DB_ACCESS.E_DB_ACCESS_OK : E_DB_ACCESS.READ_ONLY;
        }

        private unsafe void qmp()
        {
            _pFormLanguageText = null;
        }
    }
}
