/*
 * Writes a wire-end-plane-node method back from its nodes. The edge code comes from the Edge_Code
 * node's class id, cast to SByte. The double mapper then writes the Offset node into the record's
 * offset.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeMethodWireEndPlaneNodeExpression class mapper
    /// </summary>
    public class HN_NodeMethodWireEndPlaneNodeExpression_Mapper
    {
        public unsafe void GetObject(H_NodeMethodWireEndPlaneNodeExpression* expr, ICompositeNode node)
        {
            HN_DblExpression_Mapper dblExpressionMapperObj = new HN_DblExpression_Mapper();
            H_NodeMethodWireEndPlaneNodeExpression.SetEdge_Code(expr, (SByte)node.FindNode("Edge_Code").ContainedObjectClassId);
            dblExpressionMapperObj.GetObject((ICompositeNode)node.FindNode("Offset"), H_NodeMethodWireEndPlaneNodeExpression.Offset(expr));
        }
    }
}
