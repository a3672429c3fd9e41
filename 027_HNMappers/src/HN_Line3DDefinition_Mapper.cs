using System;
using HN_Mappers;

namespace HN_Mappers
{
    /// <summary>
    /// Maps the line's flags byte as a "Base" node holding one "Flags" leaf.
    /// </summary>
    public class HN_Line3DDefinition_Mapper
    {
        private static unsafe HMerge.Base.INode GetBase(H_Line3DDefinition* expr, string key)
        {
            HMerge.Base.INode[] index = new HMerge.Base.INode[1];
            byte nativevalue1 = *expr->MFlags();
            // The leaf keeps the flags as an int class id and shows them as decimal text.
            index[0] = new HMerge.Base.LeafNode(key + "base" + "flags", "Flags", (int)*expr->MFlags(), nativevalue1.ToString());
            return new HMerge.Base.CompositeNode(key + "base", "Base", index);
        }
        static unsafe void RetrieveBase(H_Line3DDefinition* expr, HMerge.Base.ICompositeNode node)
        {
            // The class id is cast back to byte, so values above 255 wrap.
            byte flags = (byte)node.FindNode("flags").ContainedObjectClassId;
            *expr->MFlags() = flags;
        }
        public HN_Line3DDefinition_Mapper() { }
        
    }
}
