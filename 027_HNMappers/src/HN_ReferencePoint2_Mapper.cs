using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_ReferencePoint2 class mapper
    /// </summary>
    public class HN_ReferencePoint2_Mapper
    {
        public unsafe INode[] GetComposite(H_ReferencePoint2* expr, string key)
        {
            key += "HN_ReferencePoint2_Mapper";
            INode[] index = new INode[3];
            // The number is kept as the class id; the offsets keep their addresses.
            index[0] = new LeafNode(key + ".number", "Number", *expr->Number(), (*expr->Number()).ToString());
            index[1] = new LeafNode(key + ".x", "X[mm]", (*expr->X()).ToString(), new IntPtr(expr->X()));
            index[2] = new LeafNode(key + ".y", "Y[mm]", (*expr->Y()).ToString(), new IntPtr(expr->Y()));
            return index;
        }

        /// <summary>
        /// Writes the number and the offsets back from the nodes of GetComposite.
        /// </summary>
        public unsafe void GetObject(H_ReferencePoint2* expr, ICompositeNode node)
        {
            *expr->Number() = (ushort)node.FindNode(".number").ContainedObjectClassId;
            *expr->X() = *(double*)node.FindNode(".x").ObjectPointer.ToPointer();
            *expr->Y() = *(double*)node.FindNode(".y").ObjectPointer.ToPointer();
        }
    }
}
