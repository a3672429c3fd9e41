using System;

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

        public virtual void Release()
        {
            Module1.FormLanguageText_Release(pointer);
            pointer = null;
        }
    }
}
