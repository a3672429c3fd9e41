using System.Collections.Generic;
using System.Windows.Forms;
using HPermissionManagement.Base;

namespace HPermissionManagement.EditDialogPermissions
{
    /// <summary>
    /// Applies the user's role to a dialog when it opens: the controls the role's permission for
    /// the dialog names are hidden or disabled.
    /// </summary>
    public class HDialogPermissionExecutor
    {
        private readonly Control _dialog;
        private readonly string _dialogName;

        public HDialogPermissionExecutor(Control dialog, string dialogName)
        {
            _dialog = dialog;
            _dialogName = dialogName;
        }

        /// <summary>Only ever hides or disables a control, and never shows or enables one again.</summary>
        public void ApplyPermissionToForm()
        {
            HDialogPermission permission = HPermissionRepository.Default.GetDialogPermission(_dialogName);
            if (permission == null || permission.ControlsPermission == null)
            {
                return;
            }
            foreach (HControlPermission controlPermission in permission.ControlsPermission)
            {
                Control control = FindControl(controlPermission.Key);
                if (control == null)
                {
                    continue;
                }
                if (!controlPermission.Visible)
                {
                    control.Visible = false;
                }
                if (!controlPermission.Enabled)
                {
                    control.Enabled = false;
                }
            }
        }

        /// <summary>The shallowest control below the dialog whose name is the key.</summary>
        private Control FindControl(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            Queue<Control> queue = new Queue<Control>();
            queue.Enqueue(_dialog);
            while (queue.Count > 0)
            {
                Control control = queue.Dequeue();
                if (control.Name == key)
                {
                    return control;
                }
                foreach (Control inner in control.Controls)
                {
                    queue.Enqueue(inner);
                }
            }
            return null;
        }
    }
}
