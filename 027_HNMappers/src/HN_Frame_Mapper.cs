using System;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps the base of the frame records: the fields that all frames share.
    /// </summary>
    public class HN_Frame_Mapper
    {
        /// <summary>
        /// The fields that all frames share: the frame's name.
        /// </summary>
        public unsafe INode GetComposite(H_Frame* expr, string key)
        {
            INode[] ex = new INode[1];
            ex[0] = new LeafNode(key + ".Name", "Name", H_String.ToManagedString(expr->Name()), new IntPtr(expr->Name()));
            return new CompositeNode(key, "Frame", new IntPtr(expr), ex);
        }
    }
}
