/*
 * Serializable pairing of an integer data type key with its display name.
 */
using System;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HDataType
    {
        public string Name { get; private set; }
        public int Key { get; private set; }

        public HDataType(int key, string name)
        {
            Key = key;
            Name = name;
        }
    }
}
