using System;
using System.Collections.Generic;

namespace HMerge.Base
{
    /// <summary>
    /// The children of a composite node, in order; keys are built from the parent's key, so a
    /// child is found by the end of its key.
    /// </summary>
    public class UniqueNodeList : List<INode>
    {
        public INode FindNode(string keyEndsWith)
        {
            return Find(n => n.Key != null && n.Key.EndsWith(keyEndsWith, StringComparison.Ordinal));
        }
    }
}
