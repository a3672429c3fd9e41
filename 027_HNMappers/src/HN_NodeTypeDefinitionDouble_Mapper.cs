/*
 * Maps a persistent-or-not double variable definition to two nodes and back. A Double composite
 * holds HN_VariableDoubleExpression_Mapper's nodes directly. An IsPersistent leaf carries the
 * record's flag as its class id, and GetObject writes both parts back in the same order.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeDefinitionDouble class mapper
    /// </summary>
    public class HN_NodeTypeDefinitionDouble_Mapper
    {
        public unsafe INode[] GetComposite(H_NodeTypeDefinitionDouble* expr, String key)
        {
            INode[] nodes = new INode[2];
            String nodeName, nodeText;
            HN_VariableDoubleExpression_Mapper variableDoubleExpressionMapperObj = new HN_VariableDoubleExpression_Mapper();
            nodeName = "Double";
            nodeText = "Double";
            nodes[0] = new CompositeNode(key + "HN_NodeTypeDefinitionDouble_Mapper" + nodeName, nodeText, variableDoubleExpressionMapperObj.GetComposite(H_NodeTypeDefinitionDouble.Double(expr), key + "HN_NodeTypeDefinitionDouble_Mapper" + "Double"));
            nodeName = key + "HN_NodeTypeDefinitionDouble_Mapper" + "IsPersistent";
            nodeText = "Is persistent";
            // The stored flag travels as the leaf's class id. The text says True only when it
            // converts to 1; any other value, such as 0 or 2, is shown as False but kept
            // unchanged.
            nodes[1] = new LeafNode(nodeName, nodeText, H_NodeTypeDefinitionDouble.IsPersistent(expr), (Convert.ToInt32(H_NodeTypeDefinitionDouble.IsPersistent(expr)) == 1 ? "True" : "False"));
            return nodes;
        }
        public unsafe void GetObject(H_NodeTypeDefinitionDouble* expr, ICompositeNode node)
        {
            new HN_VariableDoubleExpression_Mapper().GetObject(H_NodeTypeDefinitionDouble.Double(expr), (ICompositeNode)node.FindNode("Double"));
            // GetObject casts the class id to Byte, so a value above 255 would keep only its low 8
            // bits in an unchecked context.
            H_NodeTypeDefinitionDouble.SetIsPersistent(expr, (Byte)node.FindNode("IsPersistent").ContainedObjectClassId);
        }
    }
}
