using HPermissionManagement.Base;

namespace HPermissionManagement.EditPermission
{
    /// <summary>
    /// One system variable restriction of the role editor: its name and whether it may be edited
    /// and seen.
    /// </summary>
    public class HVariablePermissionViewModel : ViewModelBase
    {
        public HVariablePermissionViewModel(HPermission permission, HVariablePermission systemVariablePermission)
        {
            SystemVariablePermission = systemVariablePermission;
        }

        public HVariablePermission SystemVariablePermission { get; private set; }

        public string Name
        {
            get { return SystemVariablePermission.Key; }
        }

        public bool Editable
        {
            get { return SystemVariablePermission.Editable; }
        }

        public bool Visible
        {
            get { return SystemVariablePermission.Visible; }
        }
    }
}
