/*
 * Enumerations used by the permission classes: the kind of window a control lives in, data-type
 * permission modes, and window states.
 */
using System;

namespace HPermissionManagement.Base
{
    [Serializable]
    public enum PermControlType : int
    {
        Form = 0,
        UserControl = 1,
        MFC = 2
    }

    public enum DATATYPE_PERM_TYPE
    {
        /// <summary>
        /// PT_ALLOW_ADDITIONAL
        /// </summary>
        PT_ALLOW_ADDITIONAL = 0,

        /// <summary>
        /// PT_ALLOW_GROUP
        /// </summary>
        PT_ALLOW_GROUP = 1,
        /// <summary>
        /// Shares value 0 with PT_ALLOW_ADDITIONAL, so both names compare equal.
        /// </summary>
        PT_ALLOW_DATATYPE = PT_ALLOW_ADDITIONAL,

    }
    [Serializable]
    public enum HWindowState
    {
        NONE = 0,
        HIDDEN = 1,
        DISABLED = 2,
        CREATE = 4
    }
}
