/*
 * Shows one node case as three nodes: the case condition, its comment and its command list. No
 * write-back appears here.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeCase class mapper
    /// </summary>
    public class HN_NodeCase_Mapper
    {
        public unsafe INode[] GetComposite(H_NodeCase* expr, String key)
        {
            INode[] nodes = new INode[3];
            String nodeName, nodeText;
            HN_Int32Expression_Mapper int32ExpressionMapperObj = new HN_Int32Expression_Mapper();
            HN_NodeTypeCommandList_Mapper nodeTypeCommandListMapperObj = new HN_NodeTypeCommandList_Mapper();
            nodeName = key + "HN_NodeCase_Mapper" + "Condition";
            nodeText = "Condition";
            // The condition composite holds the nodes HN_Int32Expression_Mapper makes for the
            // condition directly.
            nodes[0] = new CompositeNode(nodeName, nodeText, int32ExpressionMapperObj.GetComposite(H_NodeCase.Condition(expr), key + "HN_NodeCase_Mapper" + "Condition"));
            nodeName = key + "HN_NodeCase_Mapper" + "Commentary";
            nodeText = "Comments";
            // The comment is a leaf whose text is a new string built from the record's commentary.
            nodes[1] = new LeafNode(nodeName, nodeText, new String(H_NodeCase.Commentary(expr)));
            // The command list mapper returns a complete composite, so it goes into slot 2 without
            // being wrapped. Its name is the key + HN_NodeCase_Mapper + commands, followed by the
            // list mapper's own suffix.
            nodes[2] = nodeTypeCommandListMapperObj.GetComposite(H_NodeCase.Commands(expr), key + "HN_NodeCase_Mapper" + "commands");
            return nodes;
        }
    }
}
