using System.Collections.Generic;
using System.Windows.Forms;
using HPermissionManagement;
using HPermissionManagement.Base;
using HPermissionManagement.EditPermission;

namespace Velranex
{
    /// <summary>
    /// The editor of a role: the permission view of the permission management, filling the
    /// control, initialised with the role and its permissions when the role is first shown.
    /// Written back, the permissions the user left are the role's. The permission management
    /// makes the editor only to ask its name.
    /// </summary>
    public class Dlg_WU_Role : UserControl, HIPermission, IDlg_WU_ManagedAncestorEdit
    {
        private readonly HN_Role m_Role;
        private HPermissionView m_PermissionView;
        private Panel m_psplitContainer;

        public Dlg_WU_Role()
        {
            Name = "Dlg_WU_Role";
        }

        public Dlg_WU_Role(HN_Role role)
            : this()
        {
            m_Role = role;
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

        #region HIPermission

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

        #endregion

        #region IDlg_WU_ManagedAncestorEdit

        public virtual void InsertFormInPanel()
        {
            Panel panel = Dlg_WF_Main.Manager.PanelEditListContainer;
            if (panel != m_psplitContainer && m_psplitContainer != null)
            {
                m_psplitContainer.Controls.Clear();
            }
            m_psplitContainer = panel;
            m_psplitContainer.Controls.Clear();
            m_psplitContainer.Controls.Add(this);
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The view is initialised once (it binds its controls to the role), with the kinds of
        /// permanent data whose access the role can restrict.
        /// </summary>
        public virtual void InitControlsFromObject()
        {
            if (m_Role == null || m_PermissionView != null)
            {
                return;
            }
            HRole role = new HRole(m_Role.Code, m_Role.Name, m_Role.ReadPermission());
            List<HDataType> dataTypes = new List<HDataType>();
            HN_PermanentDataListItem permanentData = ((Dlg_WF_Main)Dlg_WF_Main.Manager.DlgMain).PermanentData;
            for (int i = 0; i < permanentData.Count; i++)
            {
                dataTypes.Add(new HDataType((int)permanentData.GetItem(i).ID, permanentData.GetItem(i).Name));
            }
            HDataType first = dataTypes.Count == 0 ? null : dataTypes[0];
            // Initialised before it is shown: its grids report their rows to the view's model.
            HPermissionView view = new HPermissionView { Dock = DockStyle.Fill };
            view.Initialize(role, dataTypes, dataTypes.Count == 0 ? -1 : 0, new HDataTypePermission(first?.Key ?? 0, false, false, first?.Name ?? ""));
            m_PermissionView = view;
            Controls.Add(view);
        }

        public virtual void SaveControlsToObjects()
        {
            if (m_Role != null && m_PermissionView != null)
            {
                m_Role.SavePermission(m_PermissionView.GetEditedPermission());
            }
        }

        // The role editor is not a list: the list members give fixed empty answers.
        public virtual bool FindRecord(string aCode, bool bStartBeging, bool bCompleteCode, bool bSearchByCode)
        {
            return false;
        }

        public virtual void RebuildList(HN_List pCurrentList)
        {
        }

        public virtual void RefreshList(HN_EditedObject selectedObject)
        {
        }

        public virtual void InsertObject(HN_EditedObject currentObject)
        {
        }

        public virtual void DeleteRow(HN_EditedObject selectedObject)
        {
        }

        public virtual int SelectedRowCount()
        {
            return 0;
        }

        public virtual DataGridViewSelectedRowCollection SelectedRow()
        {
            return null;
        }

        public virtual DataGridView GetListView()
        {
            return null;
        }

        public virtual bool CheckValidityOfDialogInputData()
        {
            return true;
        }

        public virtual bool IsList => false;

        public virtual bool NoEventOnList { get; set; }

        #endregion
    }
}
