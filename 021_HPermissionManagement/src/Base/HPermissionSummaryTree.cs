/*
 * A named tree node whose constructor starts it with an empty list of child nodes, used for
 * building nested summaries.
 */
using System.Collections.Generic;

namespace HPermissionManagement.Base
{
    public class HPermissionSummaryTree
    {
        public HPermissionSummaryTree(string name)
        {
            Name = name;
            SubItems = new List<HPermissionSummaryTree>();
        }

        public string Name { get; set; }
        public List<HPermissionSummaryTree> SubItems { get; set; } 
    }
}
