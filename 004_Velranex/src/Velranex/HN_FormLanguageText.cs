/*
 * Wraps one form language text for editing and saving. A successful open from the database leads
 * to either a WYSIWYG report editor or a plain text editor, chosen by a flag that can be changed
 * through IsWYSIWYGReport. Saving copies properties into the native object behind
 * _pFormLanguageText and, when asked, runs Module1 calls on it that end in either kai or kah.
 * Close and Dispose release the database object, the cached date and any local form.
 */
using System;

namespace Velranex
{
    public partial class HN_FormLanguageText : HN_EditedObject
    {
        /// <summary>
        /// Native object passed to the Module1 calls when saving; both constructors start it as
        /// null.
        /// </summary>
        private unsafe HP_FormLanguageText* _pFormLanguageText;
        private bool _isWYSIWYGReport;
        private bool _isCreate;

        public unsafe HN_FormLanguageText(string code, string parentCode, string description, bool IsWYSIWYGReport, HN_Manager manager)
            : base(code, parentCode, description, (VELRANEX_pt_type)31, manager)
        {
            _pFormLanguageText = null;
            _isWYSIWYGReport = IsWYSIWYGReport;
            _isCreate = false;
        }

        /// <summary>
        /// Uses code as its own parent code, and otherwise matches the first constructor, including
        /// the fixed type value 31.
        /// </summary>
        public unsafe HN_FormLanguageText(string code, string description, bool IsWYSIWYGReport, HN_Manager manager)
            : base(code, code, description, (VELRANEX_pt_type)31, manager)
        {
            _pFormLanguageText = null;
            _isWYSIWYGReport = IsWYSIWYGReport;
            _isCreate = false;
        }

        public override E_DB_ACCESS Edit()
        {
            // Editing goes ahead only when the text opens for writing; every other result
            // returns NO_ACCESS and no editor opens.
            if (OpenVELRANEXObjectFromDB(priviligeCheck: true) == E_DB_ACCESS.E_DB_ACCESS_OK)
            {
                // The flag only picks which editor opens; both paths need the open above to have
                // succeeded.
                if (_isWYSIWYGReport)
                {
                    return EditWYSIWYGReport();
                }
                return EditAsciiText();
            }
            return E_DB_ACCESS.NO_ACCESS;
        }

        public override void Close()
        {
            CloseVELRANEXObject();
            ResetDate();
            base.Close();
            // Disposes the local form after base.Close and then clears the field, so a repeated
            // Close finds it null and disposes nothing.
            IDlg_WU_ManagedAncestor localForm = m_LocalForm;
            if (localForm != null)
            {
                IDisposable disposable = localForm as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                m_LocalForm = null;
            }
        }

        public override int GetImageIndex()
        {
            if (_isWYSIWYGReport)
            {
                // WYSIWYG reports always show fixed index 40 and skip the base lookup, so the
                // lock-check variant below ignores locks for them as well.
                return 40;
            }
            return base.GetImageIndex();
        }

        public override int GetImageIndexWithLockCheck()
        {
            if (_isWYSIWYGReport)
            {
                return 40;
            }
            return base.GetImageIndexWithLockCheck();
        }

        public override unsafe void SaveVELRANEXObjectToDB(bool executeHSTORE)
        {
            // Properties are copied into the native object even when executeHSTORE is false, and
            // in that case nothing else happens.
            WritePropertyToVELRANEXObject();
            if (executeHSTORE)
            {
                global::Module1.kar(global::Module1.jzg());
                // A result of -1 from kal takes the kah branch and leaves the lock data unchanged;
                // any other result stores the lock data read by kit and then calls kai.
                if (global::Module1.kal((HP_VelranexPtObject*)_pFormLanguageText, global::Module1.NoError(), 0, 0) != -1)
                {
                    SetLockData(global::Module1.kit((HP_VelranexPtObject*)_pFormLanguageText));
                    global::Module1.kai(global::Module1.jzg());
                }
                else
                {
                    global::Module1.kah(global::Module1.jzg());
                }
            }
        }

        public bool IsWYSIWYGReport
        {
            get
            {
                return _isWYSIWYGReport;
            }
            set
            {
                _isWYSIWYGReport = value;
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // base.Dispose still runs if DisposeManaged throws.
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // DisposeUnmanaged is empty here, so the finalizer path only reaches
                // base.Dispose(false).
                try
                {
                    DisposeUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeUnmanaged()
        {
        }
    }
}
