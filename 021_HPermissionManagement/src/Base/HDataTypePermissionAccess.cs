/*
 * One named access entry of a data-type permission, typed by DATATYPE_PERM_TYPE and able to hold
 * nested entries.
 */
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    [System.Serializable]
    public class HDataTypePermissionAccess
    {
        public string Key { get; private set; }
        public string Name { get; private set; }
        public DATATYPE_PERM_TYPE Type { get; protected set; }
        /// <summary>
        /// Starts empty from the constructor; the public setter lets callers replace it.
        /// </summary>
        public List<HDataTypePermissionAccess> Children { get; set; }
        public HDataTypePermissionAccess(string key, string name, DATATYPE_PERM_TYPE dataType)
        {
            Key = key;
            Name = name;
            Type = dataType;
            Children = new List<HDataTypePermissionAccess>();
        }
    }
}
