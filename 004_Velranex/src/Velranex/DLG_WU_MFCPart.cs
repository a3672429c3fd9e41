/*
 * A WinForms control that holds a native selection-view pointer and forwards each public command
 * to a Module1 routine along with that pointer. OnCreateControl passes the view and construction
 * pointers to mhu and then sets ControlInitialized. ShowInfillIds, RefreshView and ResetSelection
 * do nothing until that flag is set, while the two Star methods, ReleaseConstruction and
 * GetSelectedObjects call through without checking it.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Velranex
{
	public class DLG_WU_MFCPart : Control
	{
		unsafe public void StarSelectionEdgeMode()
        {
			global::Module1.mht(selectionPartsOfWindowView);

		}
        unsafe public void StarSelectionInfillMode()
        {
			global::Module1.mhq(selectionPartsOfWindowView);
		}
        unsafe public void ReleaseConstruction()
        {
			global::Module1.mhs(selectionPartsOfWindowView);
		}
        unsafe public HG_List* GetSelectedObjects()
        {
			return global::Module1.mhr(selectionPartsOfWindowView);
		}
        unsafe public void ShowInfillIds([MarshalAs(UnmanagedType.U1)] bool show)
        {
            if (ControlInitialized)
            {
				// The view is passed to mhl as an H_ViewWnd*, and the flag goes to mhp as 1 or 0;
				// the view is then redrawn so the change shows at once.
				global::Module1.mhp(global::Module1.mhl((H_ViewWnd*)selectionPartsOfWindowView), show ? 1 : 0);
                RefreshView();
            }
        }
        unsafe public void RefreshView()
        {
            if (ControlInitialized)
            {
				global::Module1.mho(selectionPartsOfWindowView);
            }
        }
        unsafe public void ResetSelection()
        {
            if (ControlInitialized)
            {
				global::Module1.mhn(selectionPartsOfWindowView);
                // Subscribers are notified only after the native reset has run, so they read the
                // cleared state.
                SelectedChanged();
            }
        }
        unsafe public H_SelectionPartsOfWindowView* GetSelectionPartsOfWindowView()
        {
            return selectionPartsOfWindowView;
        }
        /// <summary>
        /// Set only in OnCreateControl and never reset here, so the guarded methods work for the
        /// rest of the control's life.
        /// </summary>
        bool ControlInitialized = false;
		unsafe private H_Construction* pConstruction;
		public event SelectedChangeHandler OnSelectedChanged;
        public void SelectedChanged()
        {
            // Reading the delegate into a local first means a handler removed between the null
            // check and the call cannot cause a NullReferenceException.
            var updateCallback = OnSelectedChanged;
            if (updateCallback != null)
                updateCallback();
        }
        unsafe H_SelectionPartsOfWindowView* selectionPartsOfWindowView;
        protected override unsafe void OnCreateControl()
        {
            // This runs before ControlInitialized is set, so no guarded method reaches the native
            // view before mhu has received it.
            global::Module1.mhu(selectionPartsOfWindowView, pConstruction);
            ControlInitialized = true;
        }
        // The finalizer only drops the native pointers (the view is the native window's, which hands
        // this control out); managed clean-up is left to base.Dispose(false).
        private unsafe void ReleaseUnmanagedResources()
        {
            selectionPartsOfWindowView = null;
            pConstruction = null;
        }
        [HandleProcessCorruptedStateExceptionsAttribute()]
        protected override unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing, only the base class is disposed and the pointers stay as they are;
            // they are cleared only on the finalizer path.
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                try
                {
                    ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
