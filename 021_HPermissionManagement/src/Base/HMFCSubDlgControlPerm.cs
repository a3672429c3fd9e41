/*
 * A control permission that also records a dialog id; both constructors hand the remaining values
 * to the HControlPermission base and then store the id.
 */
using System;

namespace HPermissionManagement.Base
{
    [Serializable]
    public class HMFCSubDlgControlPerm : HControlPermission
    {
        #region Properties
        public int DialogId { get; private set; }
        #endregion

        #region Ctors
        public HMFCSubDlgControlPerm(string name, string key, bool enabled, bool visible, int dlgId)
            : base(name, key, enabled, visible)
        {
            DialogId = dlgId;
        }

        public HMFCSubDlgControlPerm(string key, bool enabled, bool visible, int dlgId)
            : base(key, enabled, visible)
        {
            DialogId = dlgId;
        }
        #endregion
    }
}
