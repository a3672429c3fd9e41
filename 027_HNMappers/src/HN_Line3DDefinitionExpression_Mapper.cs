/*
 * Shows a line given as an expression as a single leaf whose text is the record's expression
 * string. That string is reached through its value expression. The leaf is named key +
 * HN_Line3DDefinitionExpression_Mapper + Expression, and no write-back appears here.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinitionExpression class mapper
    /// </summary>
    public class HN_Line3DDefinitionExpression_Mapper
    {
        public unsafe INode[] GetComposite(H_Line3DDefinitionExpression* expr, String key)
        {
            String nodeName, nodeText;
            INode[] nodes = new INode[1];
            nodeName = "Expression";
            nodeText = "Expression";
            nodes[0] = new LeafNode(key + "HN_Line3DDefinitionExpression_Mapper" + nodeName, nodeText, new String(H_ValueExpression.Expression(H_VarDblExpression.H_ExpressionPtr(H_VarLin3DExpression.H_ExpressionValue(expr)))));
            return nodes;
        }
    }
}
