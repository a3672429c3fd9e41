using System.Windows.Forms;

namespace Velranex
{
    /// <summary>Editing the text of a form language text: confirming writes it back to the text.</summary>
    public partial class Dlg_WF_RtfEditor
    {
        public unsafe Dlg_WF_RtfEditor(HP_FormLanguageText* languageText)
            : this(global::Module1.FormLanguageText_Text(languageText), global::Module1.H_String_Get(global::Module1.FormLanguageText_Text(languageText)), Dlg_WF_Main.Manager)
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                wuRtEditor.SaveTexts();
            }
            base.OnFormClosed(e);
        }
    }
}
