/*
 * Wraps an HPermission for binding; assigning a different object raises a change notification,
 * while assigning the same object again does nothing.
 */
using HPermissionManagement.Base;

namespace HPermissionManagement.EditRoles
{
    public class HPermissionViewModel : ViewModelBase
    {
        HPermission _permission = null;
        public HPermissionViewModel(HPermission permission)
        {
            this.Permission = permission;
        }
        public HPermission Permission
        {
            get
            {
                return _permission;
            }
            set
            {
                if (_permission != value)
                {
                    _permission = value;
                    OnPropertyChanged("HPermission");
                }
            }
        }
    }
}
