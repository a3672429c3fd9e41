/*
 * Shows a node type condition as three nodes: its integer expression, its comment and its command
 * list. The expression composite holds HN_Int32Expression_Mapper's nodes directly. The command
 * list mapper's composite goes in unwrapped. No write-back appears here.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeCondition class mapper
    /// </summary>
    public class HN_NodeTypeCondition_Mapper
    {
        public unsafe INode[] GetComposite(H_NodeTypeCondition* expr, String key)
        {
            INode[] nodes = new INode[3];
            String nodeName, nodeText;
            HN_Int32Expression_Mapper int32ExpressionMapperObj = new HN_Int32Expression_Mapper();
            HN_NodeTypeCommandList_Mapper nodeTypeCommandListMapperObj = new HN_NodeTypeCommandList_Mapper();
            nodeName = "Expression";
            nodeText = "Expression";
            nodes[0] = new CompositeNode(key + "HN_NodeTypeCondition_Mapper" + nodeName, nodeText, int32ExpressionMapperObj.GetComposite(H_NodeTypeCondition.Expression(expr), key + "HN_NodeTypeCondition_Mapper" + "Expression"));
            nodeName = "Comment";
            nodeText = nodeName;
            // The comment leaf's name has a space before Comment, so key K gives
            // "KHN_NodeTypeCondition_Mapper Comment". Its text is a new string built from the
            // record's commentary.
            nodes[1] = new LeafNode(key + "HN_NodeTypeCondition_Mapper " + nodeName, nodeText, new String(H_NodeTypeCondition.Commentary(expr)));
            nodes[2] = nodeTypeCommandListMapperObj.GetComposite(H_NodeTypeCondition.Commands(expr), key + "HN_NodeTypeCondition_Mapper" + "commands");
            return nodes;
        }
    }
}
