/*
 * Writes an edge line definition back from its nodes. HN_ModifyIdExpression_Mapper fills the id
 * expression from the id_expr node. The reference point number is taken from the ref_point node's
 * class id and cast to 16 bits.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinitionEdge class mapper
    /// </summary>
    public class HN_Line3DDefinitionEdge_Mapper
    {
        public unsafe void GetObject(H_Line3DDefinitionEdge* expr, ICompositeNode node)
        {
            HN_ModifyIdExpression_Mapper modifyIdExpressionMapperObj = new HN_ModifyIdExpression_Mapper();
            modifyIdExpressionMapperObj.GetObject((H_ModifyIdExpression*)H_Line3DDefinitionEdge.Id_expr(expr), (ICompositeNode)node.FindNode("id_expr"));
            H_Line3DDefinitionEdge.SetRef_point(expr, (UInt16)node.FindNode("ref_point").ContainedObjectClassId);
        }
    }
}
