/*
 * Serializable record of one application dialog for permission lists: an identifying type string,
 * a display name, a variables flag and its control kind.
 */
using System;

namespace HPermissionManagement.Base
{
    
    [Serializable]
    public class HApplicationDialog
    {
        public HApplicationDialog(string type, string name, bool variables, PermControlType controlType)
        {
            Type = type;
            Name = name;
            Variables = variables;
            ControlType = controlType;
        }

        public string Type { get; set; }
        public string Name { get; set; }
        public bool Variables { get; set; }
        public PermControlType ControlType { get; set; }
    }
}
