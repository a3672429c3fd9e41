/*
 * Wraps an HControlPermission for data binding, reading Key, Name, Enabled and Visible straight
 * from it and raising change notifications when they are set. Enabled and Visible are coupled: any
 * change to Enabled forces the control visible, and hiding it resets it to enabled.
 */
using HPermissionManagement.Base;

namespace HPermissionManagement.EditDialogPermissions
{
    public class HControlPermissionViewModel : ViewModelBase
    {
        public HControlPermissionViewModel(HControlPermission permission)
        {
            this.Permission = permission;
        }
        public HControlPermission Permission
        {
            get;
            private set;
        }
        public string Key
        {
            get
            {
                return Permission.Key;
            }
        }
        public bool Enabled
        {
            get
            {
                return Permission.Enabled;
            }
            set
            {
                if (Permission.Enabled != value)
                {
                    Permission.Enabled = value;
                    OnPropertyChanged("Enabled");
                    // This goes through the Visible setter, so a notification fires only if
                    // visibility really changes.
                    Visible = true;
                }
            }
        }
        public string Name
        {
            get
            {
                return Permission.Name;
            }
        }
        public bool Visible
        {
            get
            {
                return Permission.Visible;
            }
            set
            {
                if (Permission.Visible != value)
                {
                    Permission.Visible = value;
                    OnPropertyChanged("Visible");
                    if(!value)
                    {
                        // The field is set directly, not through the Enabled setter, which would
                        // force Visible back to true and undo the hide.
                        Permission.Enabled = true;
                        OnPropertyChanged("Enabled");
                    }
                }
            }
        }
        /// <summary>
        /// Re-raises both notifications so bindings reread values changed on the wrapped permission
        /// directly.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("Enabled");
            OnPropertyChanged("Visible");
        }
    }
}
