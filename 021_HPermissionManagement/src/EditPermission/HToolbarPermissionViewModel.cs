using HPermissionManagement.Base;

namespace HPermissionManagement.EditPermission
{
    /// <summary>
    /// One toolbar button of the role editor: checked means available to the role; buttons the
    /// role's record lists start unchecked.
    /// </summary>
    public class HToolbarPermissionViewModel : ViewModelBase
    {
        private bool isChecked;

        public HToolbarPermissionViewModel(HPermission permission, HControlPermission toolbarPermission)
        {
            Permission = toolbarPermission;
            isChecked = permission == null || !permission.ToolbarPermissions.Contains(toolbarPermission);
        }

        public HControlPermission Permission { get; private set; }

        public string Key
        {
            get { return Permission.Key; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }
    }
}
