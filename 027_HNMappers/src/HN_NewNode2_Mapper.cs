/*
 * Converts a native new-node command into seven display nodes and writes an edited tree back into
 * it. GetComposite emits, in order: the edge number, the new node number, the new edge number, two
 * signed code bytes, an unsigned division byte and the node type variable. GetObject restores them
 * in the same order, finding each by the name used as its key suffix. The id expressions go
 * through the modify-id and node-id mappers, and the node type variable goes through the
 * end-node-type variable mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_NewNode2_Mapper
    {
        public HN_NewNode2_Mapper()
        { }

        unsafe public INode[] GetComposite(H_NewNode2* expr, string key)
        {
            INode[] expressionlist = new INode[7];
            HN_NodeIdExpression_Mapper nmap = new HN_NodeIdExpression_Mapper();
            HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
            HN_EndNodeTypeVariable_Mapper tmap = new HN_EndNodeTypeVariable_Mapper();
            string nodeKey = key + "HN_NewNode2_Mapper";
            // leafKey differs from nodeKey by a trailing space, and it is used for the three
            // single-byte leaves.
            string leafKey = key + "HN_NewNode2_Mapper ";

            // Edg_nr*
            expressionlist[0] = new CompositeNode(nodeKey + "Edg_nr", "Edg_nr", mmap.GetComposite((H_ModifyIdExpression*)HNative.H_NewNode2_get_EdgeNumber(expr), nodeKey + "Edg_nr"));
            // NodeNumberNew*
            expressionlist[1] = new CompositeNode(nodeKey + "NodeNumberNew", "NodeNumberNew", nmap.GetComposite(HNative.H_NewNode2_get_NodeNumberNew(expr), nodeKey + "NodeNumberNew"));
            // EdgeNumberNew*
            expressionlist[2] = new CompositeNode(nodeKey + "EdgeNumberNew", "EdgeNumberNew", mmap.GetComposite((H_ModifyIdExpression*)HNative.H_NewNode2_get_EdgeNumberNew(expr), nodeKey + "EdgeNumberNew"));
            // e0_code
            {
                // e0_code and e1_code are signed bytes, so a stored -1 shows as "-1".
                sbyte* value = HNative.H_Int8_get_value(HNative.H_NewNode2_get_e0Code(expr));
                expressionlist[3] = new LeafNode(leafKey + "e0_code", "e0_code", *value, (*value).ToString());
            }
            // e1_code
            {
                sbyte* value = HNative.H_Int8_get_value(HNative.H_NewNode2_get_e1Code(expr));
                expressionlist[4] = new LeafNode(leafKey + "e1_code", "e1_code", *value, (*value).ToString());
            }
            // division
            {
                // Division is unsigned, so its text ranges from "0" to "255".
                byte* value = HNative.H_UInt8_get_value(HNative.H_NewNode2_get_Division(expr));
                expressionlist[5] = new LeafNode(leafKey + "division", "division", *value, (*value).ToString());
            }
            // NodeTypeVariable
            expressionlist[6] = new LeafNode(key + "HN_NewNode1_Mapper" + "NodeTypeVariable", "NodeTypeVariable", (object)tmap.GetComposite(HNative.H_NewNode_get_NodeTypeVariable(expr), key + "HN_NewNode1_Mapper" + "NodeTypeVariable"));
            // The seventh entry, built just above, is a leaf. Its value is the node type variable
            // mapper's result passed as an object, not a list of child nodes.
            return expressionlist;
        }

        unsafe public void GetObject(H_NewNode2* expr, ICompositeNode node)
        {
            HN_NodeIdExpression_Mapper nmap = new HN_NodeIdExpression_Mapper();
            HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
            HN_EndNodeTypeVariable_Mapper tmap = new HN_EndNodeTypeVariable_Mapper();
            mmap.GetObject((H_ModifyIdExpression*)HNative.H_NewNode2_get_EdgeNumber(expr), (ICompositeNode)node.FindNode("Edg_nr"));
            nmap.GetObject(HNative.H_NewNode2_get_NodeNumberNew(expr), (ICompositeNode)node.FindNode("NodeNumberNew"));
            // After the id expressions, each byte field is written from its leaf's
            // ContainedObjectClassId. The two codes are cast to sbyte and division is cast to
            // byte.
            mmap.GetObject((H_ModifyIdExpression*)HNative.H_NewNode2_get_EdgeNumberNew(expr), (ICompositeNode)node.FindNode("EdgeNumberNew"));
            *HNative.H_Int8_get_value(HNative.H_NewNode2_get_e0Code(expr)) = (sbyte)node.FindNode("e0_code").ContainedObjectClassId;
            *HNative.H_Int8_get_value(HNative.H_NewNode2_get_e1Code(expr)) = (sbyte)node.FindNode("e1_code").ContainedObjectClassId;
            *HNative.H_UInt8_get_value(HNative.H_NewNode2_get_Division(expr)) = (byte)node.FindNode("division").ContainedObjectClassId;
            // The node type variable node is passed as found, without a cast to ICompositeNode,
            // which matches the leaf that GetComposite built for it.
            tmap.GetObject(HNative.H_NewNode_get_NodeTypeVariable(expr), node.FindNode("NodeTypeVariable"));
        }
    }
}
