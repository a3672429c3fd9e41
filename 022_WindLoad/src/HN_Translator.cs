using System;
using System.Collections.Generic;

namespace WindLoad
{
    /// <summary>
    /// Translator: Translation code and index information.
    /// - Language doesn't matter.
    /// </summary>
    public class HN_Translator : IDisposable
    {
        /// <summary>
        /// Codes match case-sensitively and exactly, with the default string comparer.
        /// </summary>
        private Dictionary<string, TranslationData> m_translations = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public HN_Translator()
        {
            // alloc
            m_translations = new Dictionary<string, TranslationData>();
        }

        /// <summary>
        /// Cleanup HN_Translator.
        /// </summary>
        private void Cleanup()
        {
            // destroy
            IDisposable disposable = m_translations as IDisposable;
            if (disposable != null) disposable.Dispose();
        }

        /// <summary>
        /// [Translation code, data] apply.
        /// </summary>
        /// <param name="code">translation code</param>
        /// <param name="name">data</param>
        /// <param name="iID">iID</param>
        /// <param name="sGroup">sGroup</param>
        public void SetTranslation(string code, string name, int iID, string sGroup)
        {
            // exist?
            if (m_translations.ContainsKey(code))
                m_translations.Remove(code);

            // The earlier entry for this code was removed above, so Add cannot throw on a
            // duplicate key and the latest call wins. A null code throws ArgumentNullException.
            TranslationData td = new TranslationData();
            td.TransID = iID;
            td.TransGroup = sGroup;
            td.Name = name;
            m_translations.Add(code, td);
        }

        /// <summary>
        /// Find translation information in the translator list.
        /// </summary>
        /// <param name="code">translation code</param>
        /// <param name="default_str">default string</param>
        /// <returns>translation string</returns>
        public string GetTranslation(string code, string default_str)
        {
            TranslationData td = null;
            if (m_translations.TryGetValue(code, out td))
                return td.Name;

            // Unknown codes fall back to the caller's text, which may itself be null.
            return default_str;
        }

        /// <summary>
        /// Find translation data in the translator list.
        /// </summary>
        /// <param name="code">translation code</param>
        /// <returns>translation data or null</returns>
        public TranslationData GetTranslationData(string code)
        {
            // Returns the stored object itself, so a caller's changes to it show in later lookups.
            TranslationData td = null;
            if (m_translations.TryGetValue(code, out td))
                return td;

            return null;
        }
        #region Dispose
        // Dispose call
        protected virtual void Dispose(bool bDisposing)
        {
            // Cleanup runs only on an explicit Dispose, never from a finalizer.
            if (bDisposing) Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
