using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public partial class HN_Localization
    {
        /// <summary>
        /// Loads the texts of the context in the language (NONE: the program language) from the
        /// kernel's language texts; with setDeveloperIfNeeded, a context that has no texts in that
        /// language is loaded in the developer language instead. The texts become the records of the
        /// context's category, whose occurrences translateId counts while recording.
        /// </summary>
        private static unsafe Dictionary<int, string> loadTranslations(string context, eLanguageCode language, bool setDeveloperIfNeeded)
        {
            Dictionary<int, string> translations = new Dictionary<int, string>();
            IntPtr contextChars = Marshal.StringToHGlobalUni(context);
            try
            {
                HM_LanguageText* text = Module1.LanguageText_Load((char*)contextChars.ToPointer(), language);
                if (setDeveloperIfNeeded && Module1.LanguageText_Count(text) == 0)
                {
                    Module1.LanguageText_Release(text);
                    text = Module1.LanguageText_Load((char*)contextChars.ToPointer(), eLanguageCode._UNKNOWN_);
                }
                int count = Module1.LanguageText_Count(text);
                for (int i = 0; i < count; i++)
                {
                    translations[Module1.LanguageText_Id(text, i)] = new string(Module1.LanguageText_Text(text, i));
                }
                Module1.LanguageText_Release(text);
            }
            finally
            {
                Marshal.FreeHGlobal(contextChars);
            }
            CategoryRecord categoryRecord = getCategoryRecordByCategoryName(context);
            if (categoryRecord == null)
            {
                categoryRecord = new CategoryRecord(context);
                _categoriesRecords.Add(categoryRecord);
            }
            foreach (KeyValuePair<int, string> translation in translations)
            {
                categoryRecord.AddRecord(translation.Key, translation.Value);
            }
            return translations;
        }
    }
}
