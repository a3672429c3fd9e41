using System;
using System.Linq;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps a native report template of the permanent data (a form language text): its texts per
    /// language and, for a WYSIWYG template, the report generator's data.
    /// </summary>
    public unsafe partial class HP_FormLanguageTextPtr
    {
        protected HP_FormLanguageText* pointer;

        public HP_FormLanguageTextPtr(HP_FormLanguageText* t)
        {
            pointer = t;
        }

        public virtual HP_FormLanguageText* ToPointer()
        {
            return pointer;
        }

        /// <summary>
        /// The template with the given id, or null when the permanent data holds none.
        /// </summary>
        public static HP_FormLanguageTextPtr Get(string id)
        {
            fixed (char* text = id ?? string.Empty)
            {
                HP_FormLanguageText* found = Module1.FormLanguageText_Get(text);
                return found == null ? null : new HP_FormLanguageTextPtr(found);
            }
        }

        /// <summary>
        /// True for a template made with the report generator, false for an older text template.
        /// </summary>
        public bool IsWYSIWYG()
        {
            return Module1.FormLanguageText_IsWYSIWYG(pointer);
        }

        public HM_LanguageTextPtr GetLanguageText()
        {
            return new HM_LanguageTextPtr(Module1.FormLanguageText_LanguageText(pointer));
        }

        public string GetDescription()
        {
            char* text = Module1.FormLanguageText_GetDescription(pointer);
            return text == null ? string.Empty : new string(text);
        }

        public void SaveDescription(string description)
        {
            fixed (char* text = description ?? string.Empty)
            {
                Module1.FormLanguageText_SetDescription(pointer, text);
            }
        }

        /// <summary>
        /// Lets the user edit the descriptions in every language in the kernel's dialog; returns
        /// the description of the data language, or null when the dialog is cancelled.
        /// </summary>
        public string EditDescriptions()
        {
            char* text = Module1.FormLanguageText_EditDescriptions(pointer);
            return text == null ? null : new string(text);
        }

        /// <summary>
        /// Shows the history in the kernel's dialog; true when the user changed it.
        /// </summary>
        public bool EditHistory()
        {
            return Module1.FormLanguageText_EditHistory(pointer);
        }

        /// <summary>
        /// The history of the template; the caller releases it.
        /// </summary>
        public HP_BasisPtr GetHistory()
        {
            return new HP_BasisPtr(Module1.FormLanguageText_History(pointer));
        }

        /// <summary>
        /// The description of the last change, or an empty text.
        /// </summary>
        public string GetLastHistory()
        {
            HP_BasisPtr history = GetHistory();
            HP_ChangePtr last = history.GetChanges().OrderBy(c => c.Date()).LastOrDefault();
            return last == null ? string.Empty : last.Description();
        }

        /// <summary>
        /// Stores the template in the permanent data with a change described by the text (none
        /// when it is null); false when it cannot be stored.
        /// </summary>
        public bool CompressAndStoreWithHistory(string history)
        {
            fixed (char* text = history)
            {
                return Module1.FormLanguageText_Store(pointer, text);
            }
        }

        public virtual void Release()
        {
            Module1.FormLanguageText_Release(pointer);
            pointer = null;
        }
    }
}
