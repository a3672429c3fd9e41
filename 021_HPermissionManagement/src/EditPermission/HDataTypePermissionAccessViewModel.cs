using System.Collections.Generic;
using System.Linq;
using HPermissionManagement.Base;

namespace HPermissionManagement.EditPermission
{
    /// <summary>
    /// One access right of a data type (a group, an additional right, or view/edit itself), with
    /// its sub-rights: checked means granted.
    /// </summary>
    public class HDataTypePermissionAccessViewModel : ViewModelBase, IHDataTypeViewModel
    {
        private bool isChecked;

        public HDataTypePermissionAccessViewModel(HDataTypePermissionAccess dataTypePermAccess, bool granted)
            : this(dataTypePermAccess, key => granted)
        {
        }

        /// <summary>
        /// Each right, and each of its sub-rights, is checked as isGranted says for its key.
        /// </summary>
        public HDataTypePermissionAccessViewModel(HDataTypePermissionAccess dataTypePermAccess, System.Func<string, bool> isGranted)
        {
            DataTypePermAccess = dataTypePermAccess;
            isChecked = isGranted(dataTypePermAccess.Key);
            Children = dataTypePermAccess.Children.Select(c => new HDataTypePermissionAccessViewModel(c, isGranted)).ToList();
        }

        public HDataTypePermissionAccess DataTypePermAccess { get; private set; }

        public List<HDataTypePermissionAccessViewModel> Children { get; private set; }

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

        /// <summary>
        /// This right and all its sub-rights, depth first.
        /// </summary>
        public IEnumerable<HDataTypePermissionAccessViewModel> SelfAndDescendants()
        {
            return new[] { this }.Concat(Children.SelectMany(c => c.SelfAndDescendants()));
        }
    }
}
