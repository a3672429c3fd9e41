/*
 * Maps a persistent-or-not 32-bit integer variable definition to two nodes and back. An Integer
 * composite holds HN_VariableInt32Expression_Mapper's nodes directly. An IsPersistent leaf carries
 * the record's flag as its class id. GetObject first lets the integer mapper fill the variable
 * from the Integer composite, then writes the flag.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeDefinitionInteger32 class mapper
    /// </summary>
    public class HN_NodeTypeDefinitionInteger32_Mapper
    {
        public unsafe INode[] GetComposite(H_NodeTypeDefinitionInteger32* expr, String key)
        {
            INode[] nodes = new INode[2];
            String nodeName, nodeText;
            HN_VariableInt32Expression_Mapper variableInt32ExpressionMapperObj = new HN_VariableInt32Expression_Mapper();
            nodeName = "Integer";
            nodeText = "Integer";
            nodes[0] = new CompositeNode(key + "HN_NodeTypeDefinitionInteger32_Mapper" + nodeName, nodeText, variableInt32ExpressionMapperObj.GetComposite(H_NodeTypeDefinitionInteger32.Integer(expr), key + "HN_NodeTypeDefinitionInteger32_Mapper" + "Integer"));
            nodeName = key + "HN_NodeTypeDefinitionInteger32_Mapper" + "IsPersistent";
            nodeText = "Is persistent";
            // The stored flag travels as the leaf's class id. The text shows True only for 1, so 0
            // and any other value both display False, while the class id keeps the exact value.
            nodes[1] = new LeafNode(nodeName, nodeText, H_NodeTypeDefinitionInteger32.IsPersistent(expr), (Convert.ToInt32(H_NodeTypeDefinitionInteger32.IsPersistent(expr)) == 1 ? "True" : "False"));
            return nodes;
        }
        public unsafe void GetObject(H_NodeTypeDefinitionInteger32* expr, ICompositeNode node)
        {
            new HN_VariableInt32Expression_Mapper().GetObject(H_NodeTypeDefinitionInteger32.Integer(expr), (ICompositeNode)node.FindNode("Integer"));
            // The flag returns through the class id, cast to Byte.
            H_NodeTypeDefinitionInteger32.SetIsPersistent(expr, (Byte)node.FindNode("IsPersistent").ContainedObjectClassId);
        }
    }
}
