/*
 * Maps a persistent-or-not boolean variable definition to two nodes and back. A Bool composite
 * holds HN_VariableBoolDefinition_Mapper's nodes directly. An IsPersistent leaf carries the
 * record's flag as its class id.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeDefinitionBool class mapper
    /// </summary>
    public class HN_NodeTypeDefinitionBool_Mapper
    {
        public unsafe INode[] GetComposite(H_NodeTypeDefinitionBool* expr, String key)
        {
            INode[] nodes = new INode[2];
            String nodeName, nodeText;
            HN_VariableBoolDefinition_Mapper variableBoolDefinitionMapperObj = new HN_VariableBoolDefinition_Mapper();
            nodeName = "Bool";
            nodeText = "Bool";
            nodes[0] = new CompositeNode(key + "HN_NodeTypeDefinitionBool_Mapper" + nodeName, nodeText, variableBoolDefinitionMapperObj.GetComposite(H_NodeTypeDefinitionBool.Bool(expr), key + "HN_NodeTypeDefinitionBool_Mapper" + "Bool"));
            nodeName = key + "HN_NodeTypeDefinitionBool_Mapper" + "IsPersistent";
            nodeText = "Is persistent";
            // The flag goes in as the leaf's class id, which GetObject reads back. The text shows
            // True only for 1, so a stored 2 displays False yet still comes back as 2.
            nodes[1] = new LeafNode(nodeName, nodeText, H_NodeTypeDefinitionBool.IsPersistent(expr), (Convert.ToInt32(H_NodeTypeDefinitionBool.IsPersistent(expr)) == 1 ? "True" : "False"));
            return nodes;
        }
        public unsafe void GetObject(H_NodeTypeDefinitionBool* expr, ICompositeNode node)
        {
            new HN_VariableBoolDefinition_Mapper().GetObject(H_NodeTypeDefinitionBool.Bool(expr), (ICompositeNode)node.FindNode("Bool"));
            // The flag is written after the variable and is cast to Byte.
            H_NodeTypeDefinitionBool.SetIsPersistent(expr, (Byte)node.FindNode("IsPersistent").ContainedObjectClassId);
        }
    }
}
