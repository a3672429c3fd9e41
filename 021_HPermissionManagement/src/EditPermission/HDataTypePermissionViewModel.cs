using System.Collections.Generic;
using System.Linq;
using HPermissionManagement.Base;

namespace HPermissionManagement.EditPermission
{
    /// <summary>
    /// The rights of a role on one data type: view, edit and the type's access rights. A row from
    /// the role's record lists what is restricted, so its rights start unchecked; a row the
    /// program adds (isNew) lists every right, granted.
    /// </summary>
    public class HDataTypePermissionViewModel : ViewModelBase
    {
        public HDataTypePermissionViewModel(HDataTypePermission dataTypePermission, bool isNew)
        {
            DataTypePermission = dataTypePermission;
            DataTypeBlockView = new HDataTypePermissionAccessViewModel(new HDataTypePermissionAccess("VIEW", "Allow view", DATATYPE_PERM_TYPE.PT_ALLOW_ADDITIONAL), !dataTypePermission.BlockView);
            DataTypeBlockEdit = new HDataTypePermissionAccessViewModel(new HDataTypePermissionAccess("EDIT", "Allow edit", DATATYPE_PERM_TYPE.PT_ALLOW_ADDITIONAL), !dataTypePermission.BlockEdit);
            DataTypesPermissionsAccess = dataTypePermission.DataTypePermissions.Select(a => new HDataTypePermissionAccessViewModel(a, isNew)).ToList();
        }

        public HDataTypePermission DataTypePermission { get; private set; }

        public HDataTypePermissionAccessViewModel DataTypeBlockView { get; private set; }

        public HDataTypePermissionAccessViewModel DataTypeBlockEdit { get; private set; }

        public List<HDataTypePermissionAccessViewModel> DataTypesPermissionsAccess { get; private set; }

        /// <summary>
        /// Takes the full list of the type's rights; those restricted now stay unchecked.
        /// </summary>
        public void UpdatePermissionAccess(List<HDataTypePermissionAccess> dataTypePermissions)
        {
            HashSet<string> restricted = new HashSet<string>(AllRights().Where(a => !a.IsChecked).Select(a => a.DataTypePermAccess.Key));
            DataTypesPermissionsAccess = dataTypePermissions.Select(a => new HDataTypePermissionAccessViewModel(a, key => !restricted.Contains(key))).ToList();
        }

        /// <summary>
        /// The restrictions to store for this type: view or edit blocked and every right not
        /// granted; null when nothing is restricted.
        /// </summary>
        public HDataTypePermission CollectRestrictions()
        {
            HDataTypePermissionAccess[] restricted = AllRights().Where(a => !a.IsChecked).Select(a => a.DataTypePermAccess).ToArray();
            if (DataTypeBlockView.IsChecked && DataTypeBlockEdit.IsChecked && restricted.Length == 0)
                return null;
            return new HDataTypePermission(DataTypePermission.DataTypeId, !DataTypeBlockEdit.IsChecked, !DataTypeBlockView.IsChecked, DataTypePermission.Name, restricted);
        }

        private IEnumerable<HDataTypePermissionAccessViewModel> AllRights()
        {
            return DataTypesPermissionsAccess.SelectMany(a => a.SelfAndDescendants());
        }
    }
}
