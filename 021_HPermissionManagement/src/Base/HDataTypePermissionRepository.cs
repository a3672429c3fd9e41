/*
 * Declares a data-type permission repository with a private default instance and a list held in a
 * static field, plus an internal summary class with a static factory that takes a list of data
 * types.
 */
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    public class HDataTypePermissionRepository
    {
        #region Static members
        private static readonly HDataTypePermissionRepository _default = new HDataTypePermissionRepository();
        private static List<HDataTypePermission> _list;
        #endregion

        #region Ctors
        public HDataTypePermissionRepository()
        {
            _list = new List<HDataTypePermission>();
        }
		#endregion

        public void AddDataType(HDataTypePermission dataTypePermission)
        {

        }
    }

    internal class HDataTypeSummary
    {
        #region Statics
        public static HDataTypeSummary CreateSummaryFromList(List<HDataType> dataTypes)
        {
            return null;
        }
        #endregion
    }
}
