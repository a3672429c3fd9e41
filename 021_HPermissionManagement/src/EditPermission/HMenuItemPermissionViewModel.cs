using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HPermissionManagement.Base;

namespace HPermissionManagement.EditPermission
{
    /// <summary>
    /// One menu entry of the role editor: checked means the role may use it. Entries the role's
    /// record lists are restricted, so they start unchecked. Checking or unchecking an entry does
    /// the same to its sub-entries, and each change is reported to the parents as
    /// "CheckChildrenSelected".
    /// </summary>
    public class HMenuItemPermissionViewModel : ViewModelBase
    {
        private readonly HMenuItemPermissionViewModel parent;
        private bool isChecked;

        public HMenuItemPermissionViewModel(HPermission permission, HMenuItemPermission menuItemPermission)
            : this(permission, menuItemPermission, null)
        {
        }

        private HMenuItemPermissionViewModel(HPermission permission, HMenuItemPermission menuItemPermission, HMenuItemPermissionViewModel parent)
        {
            this.parent = parent;
            MenuItemPermission = menuItemPermission;
            isChecked = permission == null || !HPermissionRepository.HasMenuPermission(menuItemPermission.Key, permission);
            Children = menuItemPermission.Children.Select(c => new HMenuItemPermissionViewModel(permission, c, this)).ToList();
        }

        public HMenuItemPermission MenuItemPermission { get; private set; }

        public List<HMenuItemPermissionViewModel> Children { get; private set; }

        public string Name
        {
            get { return MenuItemPermission.Name; }
        }

        /// <summary>
        /// The tree node that shows this entry.
        /// </summary>
        public TreeNode RelateTreedNode { get; set; }

        public bool IsAnyChildrenDeselected
        {
            get { return Children.Any(c => !c.IsChecked || c.IsAnyChildrenDeselected); }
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
                    if (parent != null)
                        parent.ChildChanged();
                }
            }
        }

        private void ChildChanged()
        {
            OnPropertyChanged("CheckChildrenSelected");
            if (parent != null)
                parent.ChildChanged();
        }
    }
}
