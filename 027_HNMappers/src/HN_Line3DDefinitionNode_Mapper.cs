/*
 * Maps a node-based line definition to a node tree and back. GetComposite builds a node_number
 * composite from HN_ModifyIdExpression_Mapper's nodes for the record's node id, and a node_line
 * composite wrapping the straight-line mapper's single tree. GetObject first stores the class
 * value of the edited line, then lets the line mapper fill the record's line from that child. It
 * fills the node id last.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinitionNode class mapper
    /// </summary>
    public class HN_Line3DDefinitionNode_Mapper
    {
        public unsafe INode[] GetComposite(H_Line3DDefinitionNode* expr, String key)
        {
            INode[] nodes = new INode[2];
            String nodeName, nodeText;
            INode[] childNodes;
            HN_NodeTypeStraightLine3Expression_Mapper nodeTypeStraightLine3ExpressionMapperObj = new HN_NodeTypeStraightLine3Expression_Mapper();
            HN_ModifyIdExpression_Mapper modifyIdExpressionMapperObj = new HN_ModifyIdExpression_Mapper();
            nodeName = key + "HN_Line3DDefinitionNode_Mapper" + "node_number";
            nodeText = "Node number";
            // The node id slot is cast to H_ModifyIdExpression*, and the composite holds the id
            // mapper's nodes directly. GetObject therefore passes the node_number composite itself
            // to that mapper.
            nodes[0] = new CompositeNode(nodeName, nodeText, modifyIdExpressionMapperObj.GetComposite((H_ModifyIdExpression*)H_Line3DDefinitionNode.Node(expr), key + "HN_Line3DDefinitionNode_Mapper" + "node_number"));
            nodeName = key + "HN_Line3DDefinitionNode_Mapper" + "node_line";
            nodeText = "Node line";
            childNodes = new INode[1]; ;
            // GetObject reaches this inner tree as Children[0] of the node_line composite, so the
            // inner tree's own key takes no part in that lookup.
            childNodes[0] = nodeTypeStraightLine3ExpressionMapperObj.GetComposite(H_Line3DDefinitionNode.Node_line(expr), key + "HN_Line3DDefinitionNode_Mapper" + "Node line");
            nodes[1] = new CompositeNode(nodeName, nodeText, childNodes);
            return nodes;
        }
        public unsafe void GetObject(H_Line3DDefinitionNode* expr, ICompositeNode node)
        {
            HN_NodeTypeStraightLine3Expression_Mapper nodeTypeStraightLine3ExpressionMapperObj = new HN_NodeTypeStraightLine3Expression_Mapper();
            HN_ModifyIdExpression_Mapper modifyIdExpressionMapperObj = new HN_ModifyIdExpression_Mapper();

            // The class value comes from the first 8 bytes of the edited line record. It is set
            // before the line mapper runs, so the mapper fills a slot that already carries that
            // class.
            IntPtr objectPointer = ((ICompositeNode)node.FindNode("node_line")).Children[0].ObjectPointer;
            H_Line3DDefinitionNode.SetNode_line(expr, HN_NodeTypeStraightLine3Expression_Mapper.GetVTablePtr((H_NodeTypeStraightLine3Expression*)((void*)objectPointer)));
            nodeTypeStraightLine3ExpressionMapperObj.GetObject(H_Line3DDefinitionNode.Node_line(expr), (ICompositeNode)((ICompositeNode)node.FindNode("node_line")).Children[0]);
            modifyIdExpressionMapperObj.GetObject((H_ModifyIdExpression*)H_Line3DDefinitionNode.Node(expr), (ICompositeNode)node.FindNode("node_number"));
        }
    }
}
