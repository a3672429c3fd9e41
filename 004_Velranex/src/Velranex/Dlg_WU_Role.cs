using System.Windows.Forms;
using HPermissionManagement;
using HPermissionManagement.EditPermission;

namespace Velranex
{
    /// <summary>
    /// The editor of a role: the permission view of the permission management, filling the
    /// control. The view is made when the editor is first shown or edited, not when the
    /// permission management only asks for the editor's name.
    /// </summary>
    public class Dlg_WU_Role : UserControl, HIPermission
    {
        private HPermissionView m_PermissionView;

        public Dlg_WU_Role()
        {
            Name = "Dlg_WU_Role";
        }

        public HPermissionView PermissionView
        {
            get
            {
                if (m_PermissionView == null)
                {
                    m_PermissionView = new HPermissionView { Dock = DockStyle.Fill };
                    Controls.Add(m_PermissionView);
                }
                return m_PermissionView;
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            _ = PermissionView;
        }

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
            _ = PermissionView;
        }

        public virtual void ClearLanguageText()
        {
        }
    }
}
