/*
 * Writes an insert-edge node method back from its nodes. The record's point_0 slot is given the
 * class value of the edited point, read from that record's first 8 bytes. The point mapper then
 * fills it from the same child. Next come the edge code and two reference codes, carried in the
 * nodes' class ids. The offset is written last, by the double mapper.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeMethodInsertEdge1Expression class mapper
    /// </summary>
    public class HN_NodeMethodInsertEdge1Expression_Mapper
    {
        public unsafe void GetObject(H_NodeMethodInsertEdge1Expression* expr, ICompositeNode node)
        {
            HN_NodeTypePoint3Expression_Mapper nodeTypePoint3ExpressionMapperObj = new HN_NodeTypePoint3Expression_Mapper();
            HN_DblExpression_Mapper dblExpressionMapperObj = new HN_DblExpression_Mapper();

            IntPtr objectPointer = ((ICompositeNode)node.FindNode("point_0")).Children[0].ObjectPointer;
            H_NodeMethodInsertEdge1Expression.SetPoint_0(expr, HN_NodeTypePoint3Expression_Mapper.GetVTablePtr((H_NodeTypePoint3Expression*)((void*)objectPointer)));
            // Point_0_Ref yields the slot's stored value as a long. The point mapper's long
            // overload treats that value as the point record's address.
            nodeTypePoint3ExpressionMapperObj.GetObject(*H_NodeMethodInsertEdge1Expression.Point_0_Ref(expr), (ICompositeNode)((ICompositeNode)node.FindNode("point_0")).Children[0]);
            // Each class id is narrowed by its cast: SByte for the edge code, UInt16 for the
            // reference codes. In an unchecked context the cast keeps only the low bits, so 300
            // becomes 44 as an SByte.
            H_NodeMethodInsertEdge1Expression.SetEdge_Code(expr, (SByte)node.FindNode("Edge_Code").ContainedObjectClassId);
            H_NodeMethodInsertEdge1Expression.SetReferenceCode0(expr, (UInt16)node.FindNode("ReferenceCode0").ContainedObjectClassId);
            H_NodeMethodInsertEdge1Expression.SetReferenceCode1(expr, (UInt16)node.FindNode("ReferenceCode1").ContainedObjectClassId);
            dblExpressionMapperObj.GetObject((ICompositeNode)node.FindNode("offset"), H_NodeMethodInsertEdge1Expression.Offset(expr));
        }
    }
}
