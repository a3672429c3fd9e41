/*
 * Converts a native change-edge-type command into a tree of three display nodes and writes an
 * edited tree back into the same native command. GetComposite emits the edge number, the new edge
 * type and the opposite-orientation flag in that order. GetObject finds each part again by the
 * suffix name that GetComposite appended to the key, so the names in the two methods must stay in
 * step.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ChangeEdgeType_Mapper
    {
        public HN_ChangeEdgeType_Mapper()
        { }

        unsafe public INode[] GetComposite(H_ChangeEdgeType* expr, string key)
        {
            INode[] expressionlist = new INode[3];
            key += "HN_ChangeEdgeType_Mapper";

            // EdgeNumber*
            {
                HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
                // The edge number is e2 cast to a modify-id expression, and that type's own mapper
                // expands it into child nodes.
                expressionlist[0] = new CompositeNode(key + "EdgeNumber", "Edge number", mmap.GetComposite((H_ModifyIdExpression*)HNative.H_ChangeEdgeType_get_e2(expr), key + "EdgeNumber"));
            }
            // NewEdgeType*
            {
                HN_VariableExpressionList_Mapper vemap = new HN_VariableExpressionList_Mapper();
                // The new edge type is a variable whose list of variable expressions supplies the
                // child nodes.
                expressionlist[1] = new CompositeNode(key + "NewEdgeType", "New edge type", vemap.GetComposite((H_VariableExpressionList*)HNative.H_EdgeTypeVariable_get_list(HNative.H_ChangeEdgeType_get_e3(expr)), key + "NewEdgeType"));
            }
            // OppositeOrientation
            {
                // The leaf keeps the address of the native flag. The "True"/"False" text built
                // below is only what gets shown.
                System.IntPtr value = new System.IntPtr(HNative.H_ChangeEdgeType_get_e4(expr));
                string orientationText;
                if (HNative.H_Bool_get(HNative.H_ChangeEdgeType_get_e4(expr)) != 0)
                {
                    orientationText = "True";
                }
                else
                {
                    orientationText = "False";
                }
                expressionlist[2] = new LeafNode(key + "OppositeOrientation", "Opposite orientation", orientationText, value);
            }

            return expressionlist;
        }

        unsafe public void GetObject(H_ChangeEdgeType* expr, ICompositeNode node)
        {
            HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
            mmap.GetObject((H_ModifyIdExpression*)HNative.H_ChangeEdgeType_get_e2(expr), (ICompositeNode)node.FindNode("EdgeNumber"));
            HN_VariableExpressionList_Mapper vemap = new HN_VariableExpressionList_Mapper();
            vemap.GetObject((H_VariableExpressionList*)HNative.H_EdgeTypeVariable_get_list(HNative.H_ChangeEdgeType_get_e3(expr)), (ICompositeNode)node.FindNode("NewEdgeType"));
            System.IntPtr pointer = node.FindNode("OppositeOrientation").ObjectPointer;
            // The flag is copied from the H_Bool that the leaf points at. Its "True"/"False" text
            // is not parsed, so changing only the text changes nothing here.
            HNative.H_Bool_assign(HNative.H_ChangeEdgeType_get_e4(expr), (H_Bool*)pointer.ToPointer());
        }
    }
}
