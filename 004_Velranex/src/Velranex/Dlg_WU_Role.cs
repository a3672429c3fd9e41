using System.Windows.Forms;
using HPermissionManagement;
using HPermissionManagement.EditPermission;

namespace Velranex
{
    /// <summary>The editor of a role: the permission view of the permission management, filling the control.</summary>
    public class Dlg_WU_Role : UserControl, HIPermission
    {
        public Dlg_WU_Role()
        {
            PermissionView = new HPermissionView { Dock = DockStyle.Fill };
            Controls.Add(PermissionView);
            Name = "Dlg_WU_Role";
        }

        public HPermissionView PermissionView { get; }

        /// <summary>The name the permission management knows the editor by.</summary>
        public virtual string GetDialogName()
        {
            return "Role";
        }

        public virtual bool HasVariables()
        {
            return false;
        }

        public virtual void InitializeEditPermissionMode()
        {
        }

        public virtual void ClearLanguageText()
        {
        }
    }
}
