using System.Collections.Generic;
using System.Linq;
using HPermissionManagement.Base;

namespace HPermissionManagement.EditPermission
{
    /// <summary>
    /// One context-menu entry of the role editor: checked means enabled for the role; entries the
    /// role's record lists start unchecked. Checking an entry does the same to its sub-entries.
    /// </summary>
    public class HContextMenuItemPermissionViewModel : ViewModelBase
    {
        private bool isChecked;

        public HContextMenuItemPermissionViewModel(HPermission permission, HContextMenuItemPermission contextMenuItemPermission)
        {
            ContextMenuItemPermission = contextMenuItemPermission;
            isChecked = permission == null || !permission.ContextMenuPermissions.Contains(contextMenuItemPermission);
            Children = contextMenuItemPermission.Children.Select(c => new HContextMenuItemPermissionViewModel(permission, c)).ToList();
        }

        public HContextMenuItemPermission ContextMenuItemPermission { get; private set; }

        public List<HContextMenuItemPermissionViewModel> Children { get; private set; }

        public string Name
        {
            get { return ContextMenuItemPermission.Name; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    Children.ForEach(c => c.IsChecked = value);
                    OnPropertyChanged("IsChecked");
                }
            }
        }
    }
}
