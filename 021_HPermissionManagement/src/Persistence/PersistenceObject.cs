/*
 * Serializable snapshot that PersistenceManager writes with BinaryFormatter: the permission
 * repository plus each role as a key, a name and a list of permission codes. Both classes need
 * [Serializable] for that formatter.
 */
using HPermissionManagement.Base;
using System;
using System.Collections.Generic;

namespace HPermissionManagement.Persistence
{
    [Serializable]
    public class PersistenceObject
    {
        public HPermissionRepository Repository { get; set; }
        public List<RolePersistence> Roles { get; set; }
    }

    [Serializable]
    public class RolePersistence
    {
        public RolePersistence(string Key, string Name, List<string> PermissionCodes)
        {
            this.Key = Key;
            this.Name = Name;
            this.PermissionCodes = PermissionCodes;
        }
        public string Key { get; set; }
        public string Name { get; set; }
        public List<string> PermissionCodes { get; set; }
    }
}
