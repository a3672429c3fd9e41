using System.Windows.Forms;

namespace WindLoad
{
    /// <summary>
    /// The panel of the German simplified method. Its fields are not among the program's
    /// files: it keeps the title and close label it is given and the translator.
    /// </summary>
    internal class DLG_SimplifiedMethodView : UserControl
    {
        private readonly string m_caption;
        private readonly string m_close_name;
        private HN_Translator m_translator;

        public DLG_SimplifiedMethodView(string caption, string close_name)
        {
            this.m_caption = caption;
            this.m_close_name = close_name;
            this.Name = "DLG_SimplifiedMethodView";
            this.BackColor = System.Drawing.SystemColors.Window;
        }

        public void MakeTranslation(HN_Translator translator)
        {
            if (translator != null)
                this.m_translator = translator;
        }
    }
}
