namespace Kernel.dotnet
{
    /// <summary>
    /// The ways an object of the permanent data is opened.
    /// </summary>
    public class HBaseObjectPtr
    {
        public const int OpenReadOnly = 0;
        public const int OpenForWrite = 1;
    }

    /// <summary>
    /// Wraps a native choice list of the permanent data (e.g. "SYS/ISOCountry"): numbered entries,
    /// each with a short and a long text per language.
    /// </summary>
    public unsafe class HP_ChoicePtr
    {
        protected HP_Choice* pointer;

        public HP_ChoicePtr(HP_Choice* t)
        {
            pointer = t;
        }

        /// <summary>
        /// The choice list with the given id, or null when the permanent data holds none (with
        /// showError, the kernel says so to the user).
        /// </summary>
        public static HP_ChoicePtr Get(string id, bool showError, int openMode)
        {
            fixed (char* text = id ?? string.Empty)
            {
                HP_Choice* found = Module1.Choice_Get(text, showError, openMode);
                return found == null ? null : new HP_ChoicePtr(found);
            }
        }

        public HM_LanguageTextPtr GetLanguageText()
        {
            return new HM_LanguageTextPtr(Module1.Choice_LanguageText(pointer));
        }

        /// <summary>
        /// Closes the choice list; the wrapper is not used after.
        /// </summary>
        public void Release()
        {
            Module1.Choice_Release(pointer);
            pointer = null;
        }
    }
}
