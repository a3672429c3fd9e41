/*
 * Converts a native change-node-type command into node-number, new-node-type and rotation nodes,
 * and writes an edited tree back into it. The compound parts go through the modify-id and
 * variable-list mappers. The rotation is a single signed byte held directly in the command.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ChangeNodeType_Mapper
    {
        public HN_ChangeNodeType_Mapper()
        { }

        unsafe public INode[] GetComposite(H_ChangeNodeType* expr, string key)
        {
            INode[] expressionlist = new INode[3];
            key += "HN_ChangeNodeType_Mapper";
            // NodeNumber*
            {
                HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
                expressionlist[0] = new CompositeNode(key + "NodeNumber", "Node number", mmap.GetComposite((H_ModifyIdExpression*)HNative.H_ChangeNodeType_get_e2(expr), key + "NodeNumber"));
            }
            // NewNodeType*
            {
                HN_VariableExpressionList_Mapper vemap = new HN_VariableExpressionList_Mapper();
                expressionlist[1] = new CompositeNode(key + "NewNodeType", "New node type", vemap.GetComposite((H_VariableExpressionList*)HNative.H_NodeTypeVariable_get_list(HNative.H_ChangeNodeType_get_e3(expr)), key + "NewNodeType"));
            }
            // Rotation
            {
                // The leaf keeps the address of the rotation byte. Its text is the decimal form,
                // so a stored -90 shows as "-90".
                System.IntPtr value = new System.IntPtr(HNative.H_ChangeNodeType_get_e4(expr));
                expressionlist[2] = new LeafNode(key + "Rotation", "Rotation", (object)(*HNative.H_ChangeNodeType_get_e4(expr)).ToString(), value);
            }
            return expressionlist;
        }

        unsafe public void GetObject(H_ChangeNodeType* expr, ICompositeNode node)
        {
            HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
            mmap.GetObject((H_ModifyIdExpression*)HNative.H_ChangeNodeType_get_e2(expr), (ICompositeNode)node.FindNode("NodeNumber"));
            HN_VariableExpressionList_Mapper vemap = new HN_VariableExpressionList_Mapper();
            vemap.GetObject((H_VariableExpressionList*)HNative.H_NodeTypeVariable_get_list(HNative.H_ChangeNodeType_get_e3(expr)), (ICompositeNode)node.FindNode("NewNodeType"));
            // Exactly one signed byte is read from the leaf's pointer and stored as the new
            // rotation. The leaf's text is never parsed, so it has no effect on what is written.
            void* pointer = (void*)node.FindNode("Rotation").ObjectPointer;
            *HNative.H_ChangeNodeType_get_e4(expr) = *(sbyte*)pointer;
        }
    }
}
