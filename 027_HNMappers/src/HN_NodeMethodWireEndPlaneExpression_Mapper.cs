/*
 * Writes a wire-end-plane node method back from its nodes. The record's plane slot first gets the
 * class value of the edited plane record. The plane mapper then fills that record from the plane
 * composite's first child, passing the slot's stored value as a long address. Finally the edge
 * code is taken from the Edge_Code node's class id and cast to SByte.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeMethodWireEndPlaneExpression class mapper
    /// </summary>
    public class HN_NodeMethodWireEndPlaneExpression_Mapper
    {
        public unsafe void GetObject(H_NodeMethodWireEndPlaneExpression* expr, ICompositeNode node)
        {
            HN_NodeTypePlane3Expression_Mapper nodeTypePlane3ExpressionMapperObj = new HN_NodeTypePlane3Expression_Mapper();

            IntPtr objectPointer = ((ICompositeNode)node.FindNode("plane")).Children[0].ObjectPointer;
            H_NodeMethodWireEndPlaneExpression.SetPlane(expr, HN_NodeTypePlane3Expression_Mapper.GetVTablePtr((H_NodeTypePlane3Expression*)((void*)objectPointer)));
            nodeTypePlane3ExpressionMapperObj.GetObject(*H_NodeMethodWireEndPlaneExpression.Plane_Ref(expr), (ICompositeNode)((ICompositeNode)node.FindNode("plane")).Children[0]);
            H_NodeMethodWireEndPlaneExpression.SetEdge_Code(expr, (SByte)node.FindNode("Edge_Code").ContainedObjectClassId);
        }
    }
}
