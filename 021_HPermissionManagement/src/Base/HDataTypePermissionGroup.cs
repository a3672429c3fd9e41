/*
 * A serializable group that ties a key and display name to a data type id and holds the data-type
 * permissions that belong to it; both constructors leave DataTypePermissions non-null, empty or
 * filled from the arguments.
 */
using System;
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HDataTypePermissionGroup
    {
        #region Properties
        public int DataTypeId { get; set; }
        public string Key { get; private set; }
        public string Name { get; private set; }
        public List<HDataTypePermission> DataTypePermissions { get; private set; }
        #endregion

        #region Ctors
        public HDataTypePermissionGroup(string key, string name, int dataTypeId)
        {
            DataTypeId = dataTypeId;
            Key = key; 
            Name = name;
            DataTypePermissions = new List<HDataTypePermission>();
        }

        public HDataTypePermissionGroup(string key, string name, int dataTypeId, params HDataTypePermission[] dataTypePermissions)
        {
            DataTypeId = dataTypeId;
            Key = key; 
            Name = name;
            // The list is built from the params array's elements, so later changes to the caller's
            // array do not alter the group's list.
            DataTypePermissions = new List<HDataTypePermission>(dataTypePermissions);
        }

        #endregion
    }
}
