using System.Windows.Forms;

namespace WindLoad
{
    /// <summary>
    /// The panel for entering the wind values by hand. Its fields are not among the program's
    /// files: it is the empty panel the manual mode shows, holding the translator.
    /// </summary>
    internal class DLG_ManualSettings : UserControl
    {
        private readonly HN_Translator m_translator;

        public DLG_ManualSettings(HN_Translator translator)
        {
            this.m_translator = translator;
            this.Name = "DLG_ManualSettings";
            this.BackColor = System.Drawing.SystemColors.Window;
        }
    }
}
