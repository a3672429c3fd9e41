/*
 * Permission settings for one data type: separate view and edit block flags plus a list of finer
 * access entries. Both constructors set every field, and the list is never left null by them.
 */
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    [System.Serializable]
    public class HDataTypePermission
    {

        public HDataTypePermission(int dataTypeId, bool BlockEdit, bool BlockView, string name)
        {
            this.BlockEdit = BlockEdit;
            this.BlockView = BlockView;
            DataTypeId = dataTypeId;
            Name = name;
            // Without access entries the list starts empty.
            DataTypePermissions = new List<HDataTypePermissionAccess>();
        }

        public HDataTypePermission(int dataTypeId, bool BlockEdit, bool BlockView, string name, params HDataTypePermissionAccess[] dataTypePermissions)
        {
            this.BlockEdit = BlockEdit;
            this.BlockView = BlockView;
            DataTypeId = dataTypeId;
            Name = name;
            DataTypePermissions = new List<HDataTypePermissionAccess>(dataTypePermissions);
        }

        public int DataTypeId { get; set; }

        public string Name { get; private set; }

        /// <summary>
        /// Derived from the id on each read, so 42 gives "42" and changes if DataTypeId is changed.
        /// </summary>
        public string Key { get { return DataTypeId.ToString(); } }

        public bool BlockView { get; set; }

        public bool BlockEdit { get; set; }

        public List<HDataTypePermissionAccess> DataTypePermissions { get; set; }

    }
}
