using System;
using Kernel.dotnet;

namespace Presentation.Winforms.ReportGenerator.Localization
{
    /// <summary>
    /// The report generator's texts, from one dictionary of the program's translations: a text is
    /// found by its id, with the given text when the dictionary has none.
    /// </summary>
    public class LocalizationManager
    {
        public HN_Localization Localization { get; }

        public LocalizationManager(string dictionary)
        {
            Localization = new HN_Localization(dictionary);
        }

        public string Translate(int elt, string defaultValue, params object[] args)
        {
            return Localization.Translate(elt, defaultValue, args);
        }

        /// <summary>
        /// Lets a click on a control be taken for the editing of its text instead; true when it
        /// was. The translation of the texts in place is the kernel's and is not here, so a click
        /// always does what the control does.
        /// </summary>
        public bool OnControlTranslate(object sender, EventArgs e)
        {
            return false;
        }
    }
}
