/*
 * Holds pointers to a native group and a database condition, plus error texts for adding, creating
 * and reading length articles, and applies native default values to a wrapped length article. The
 * texts start as fallback strings set in the constructor and are replaced with translations once
 * Translate runs; Dispose passes cleanup to Clear.
 */
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using System;
using System.Windows.Forms;
using Presentation.Winforms.Translation;
using System.Runtime.InteropServices;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    unsafe public partial class LengthArticleHelper: IDisposable
    {
        #region Link to native objects
        /// <summary>
        /// Both native pointers start null in the constructor; nothing shown here allocates them.
        /// </summary>
        HP_Group* _inertieArtGr;
        H_DbConditionC* _condCLA;
        #endregion

        #region Translation variables

        string _trErrAddingToDatabase;
        string _trErrCreateSubgroup;
        string _trErrCreateLA;
        string _trErrReadLA;
        #endregion

        #region Constructors / Destructors
        public LengthArticleHelper()
        {
            _inertieArtGr = null;
            _condCLA = null;



            _trErrAddingToDatabase = "__Could not add length article to database";
            _trErrCreateSubgroup = "__Could not create subgroup";
            _trErrCreateLA = "__Could not make new length article";
            _trErrReadLA = "__Could not read article number";
        }

        #region IDisposable Support

        /// <summary>
        /// Clear runs only when disposing is true, which happens on an explicit Dispose call; the
        /// false path does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                Clear();
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


        /// <summary>
        /// Each TranslateMessage call between Begin and End takes a message number and the current
        /// text as fallback, and its result replaces that field.
        /// </summary>
        private void Translate()
        {
            Translation amadeusTranslationInterface = Presentation.Winforms.Translation.Translation.amadeusTranslationInterface;
            amadeusTranslationInterface.Begin("STT_CSR"); //Name of resource file 

            _trErrAddingToDatabase = amadeusTranslationInterface.TranslateMessage(154, _trErrAddingToDatabase);
            _trErrCreateSubgroup = amadeusTranslationInterface.TranslateMessage(155, _trErrCreateSubgroup);
            _trErrCreateLA = amadeusTranslationInterface.TranslateMessage(156, _trErrCreateLA);
            _trErrReadLA = amadeusTranslationInterface.TranslateMessage(157, _trErrReadLA);
            amadeusTranslationInterface.End();
        }
        #endregion

        #region Help Functions

        /// <summary>
        /// Casts the article pointer stored by Initialize to HP_VelranexPtObject* so
        /// KB_LengthArticle fills in defaults on the native article in place.
        /// </summary>
        private void SetDefaultValues(StaticLengthArticle lengthArticle)
        {
            KB_LengthArticle.SetDefaultValues((HP_VelranexPtObject *)lengthArticle.GetArticle());
        }


        #endregion
    }
}
