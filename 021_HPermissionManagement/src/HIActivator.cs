/*
 * Defines the contract for a dialog that can be shown, closed, selected by id and asked for its
 * controls, whose controls can be enabled, disabled, shown or hidden by id. Subclasses report back
 * through two protected helpers that raise DialogClosed and ControlClick.
 */
using HPermissionManagement.Base;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HPermissionManagement
{
    public abstract class HIActivator
    {
        /// <summary>
        /// raised when dialog is closed (after Show() method)
        /// </summary>
        public event FormClosedEventHandler DialogClosed;
        /// <summary>
        /// raised when some widget event (like button click) is occured
        /// </summary> 
        public event ControlClickedHandler ControlClick;

        /// <summary>
        /// The null check skips raising the event when no handler is attached, avoiding a
        /// NullReferenceException.
        /// </summary>
        protected void RiseDialogClose(FormClosedEventArgs e)
        {
            if (DialogClosed != null)
                DialogClosed(this, e);
        }
        /// <summary>
        /// Passes the control's id and name to ControlClick subscribers, if there are any.
        /// </summary>
        protected void RiseClickControl(string id, string name)
        {
            if (ControlClick != null)
                ControlClick(id, name);
        }
        public abstract void Close();
        public abstract void Show(IWin32Window owner);
        /// <summary>
        /// Disable/enable widget
        /// </summary>
        public abstract void DisableEnableControl(string id, bool enabled);
        public abstract void ShowHideControl(string id, bool visible);
        public abstract void SelectDialog(int id);
        /// <summary>
        /// Get controls of dialog
        /// </summary>
        public abstract List<HControlPermission> GetControlsList(); 
    }
}
