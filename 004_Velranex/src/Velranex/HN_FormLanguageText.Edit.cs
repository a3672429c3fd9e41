using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The editors of a form language text: the text editor, or the kernel's report generator; the
    /// kernel's object keeps which of the two the text is for.
    /// </summary>
    public partial class HN_FormLanguageText
    {
        public override unsafe void ReadPropertyFromVELRANEXObject()
        {
            base.ReadPropertyFromVELRANEXObject();
            if (GetHPObject() != null)
            {
                _isWYSIWYGReport = global::Module1.VelranexObject_GetValue(GetHPObject(), "WYSIWYGReport") is bool report && report;
            }
        }

        public override unsafe void WritePropertyToVELRANEXObject()
        {
            base.WritePropertyToVELRANEXObject();
            if (GetHPObject() != null)
            {
                global::Module1.VelranexObject_SetValue(GetHPObject(), "WYSIWYGReport", _isWYSIWYGReport);
            }
        }

        /// <summary>Edits the text; confirmed, it is stored.</summary>
        private unsafe E_DB_ACCESS EditAsciiText()
        {
            _pFormLanguageText = (HP_FormLanguageText*)GetHPObject();
            using (Dlg_WF_RtfEditor editor = new Dlg_WF_RtfEditor(_pFormLanguageText))
            {
                return Stored(editor.ShowDialog() == DialogResult.OK);
            }
        }

        /// <summary>
        /// A WYSIWYG report is edited in the kernel's report generator; saved there, it is stored. A
        /// new report left without saving (its starting location cancelled) leaves no text behind.
        /// </summary>
        private unsafe E_DB_ACCESS EditWYSIWYGReport()
        {
            _pFormLanguageText = (HP_FormLanguageText*)GetHPObject();
            bool edited = global::Module1.FormLanguageText_EditReport(_pFormLanguageText);
            if (!edited && !global::Module1.FormLanguageText_HasReport(_pFormLanguageText))
            {
                Close();
                DeleteObject();
                return E_DB_ACCESS.NO_ACCESS;
            }
            return Stored(edited);
        }

        private E_DB_ACCESS Stored(bool edited)
        {
            if (!edited)
            {
                return E_DB_ACCESS.READ_ONLY;
            }
            SaveVELRANEXObjectToDB(true);
            return E_DB_ACCESS.E_DB_ACCESS_OK;
        }

        private unsafe void DisposeManaged()
        {
            _pFormLanguageText = null;
        }
    }
}
