/*
 * Maps a point defined by a node. A "Node_number" composite is built by
 * HN_ModifyIdExpression_Mapper from the node id. A "Node_point" composite wraps the node point
 * mapped by HN_NodeTypePoint3Expression_Mapper. GetObject first sets the node point from the
 * address the tree keeps, then writes the tree's values into it, and finally restores the node
 * number.
 */
using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_Point3DDefinitionNode_Mapper
    {
        public HN_Point3DDefinitionNode_Mapper() { }

        unsafe public HMerge.Base.INode[] GetComposite(H_Point3DDefinitionNode* expr,string key)
        {
              HMerge.Base.INode[] index = new HMerge.Base.INode[2];
               HN_ModifyIdExpression_Mapper modifyMapper = new HN_ModifyIdExpression_Mapper();
               // Node is cast to H_ModifyIdExpression, so the node number gets the prefix, nr1 and
               // nr2 nodes of that mapper.
               index[0] = new CompositeNode(key + "HN_Point3DDefinitionNode_Mapper" + "Node_number", "Node number", modifyMapper.GetComposite((H_ModifyIdExpression*)(expr->Node()), key + "HN_Point3DDefinitionNode_Mapper" + "Node number"));
              
               INode[] nodePointNode = new INode[1];
                {
                HN_NodeTypePoint3Expression_Mapper subnode = new HN_NodeTypePoint3Expression_Mapper();
                H_NodeTypePoint3Expression** nodePointRef = expr->NodePoint();
                // NodePoint returns a pointer to the stored pointer. Reading it as a long passes
                // the node point's own address to the long overload.
                nodePointNode[0] =subnode.GetComposite(*(long*)nodePointRef, key + "HN_Point3DDefinitionNode_Mapper" + "Node point");
                }
               index[1] = new CompositeNode(key + "HN_Point3DDefinitionNode_Mapper" + "Node_point", "Node point", nodePointNode);
               return index;
            
        }
        unsafe public void GetObject(H_Point3DDefinitionNode* expr,ICompositeNode node)
        {

            HN_ModifyIdExpression_Mapper modifyMapper = new HN_ModifyIdExpression_Mapper();
            {
                HN_NodeTypePoint3Expression_Mapper nodePoint = new HN_NodeTypePoint3Expression_Mapper();
                // The address comes from the first child of "Node_point", the composite built for
                // the node point.
                IntPtr nodepoint_ptr = ((ICompositeNode)node.FindNode("Node_point")).Children[0].ObjectPointer;
                expr->SetNodePoint((H_NodeTypePoint3Expression*)nodepoint_ptr.ToPointer());
                // NodePoint is read again after SetNodePoint, so the mapper works on the address
                // expr now holds.
                H_NodeTypePoint3Expression** nodePoint3 = expr->NodePoint();
                nodePoint.GetObject(*(long*)nodePoint3, (ICompositeNode)((ICompositeNode)node.FindNode("Node_point")).Children[0]);

            }
           
            
            // The node number is restored last, cast the same way as in GetComposite.
            modifyMapper.GetObject((H_ModifyIdExpression*)expr->Node(), (ICompositeNode)node.FindNode("Node_number"));
            

           
        }
    }
}
