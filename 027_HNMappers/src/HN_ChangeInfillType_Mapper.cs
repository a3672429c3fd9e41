/*
 * Converts a native change-infill-type command into four display nodes and writes an edited tree
 * back into it. GetComposite emits the infill number, the new infill type, the alignment and the
 * offset, in that order. It hands the compound parts to the modify-id, variable-list and
 * double-expression mappers. GetObject finds each part by the same suffix name and passes it back
 * to the matching mapper, while it copies the alignment directly as one byte.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ChangeInfillType_Mapper
    {
        public HN_ChangeInfillType_Mapper()
        { }

        unsafe public INode[] GetComposite(H_ChangeInfillType* expr, string key)
        {
            INode[] expressionlist = new INode[4];
            key += "HN_ChangeInfillType_Mapper";
            // InfillNumber*
            {
                HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
                expressionlist[0] = new CompositeNode(key + "InfillNumber", "Infill number", mmap.GetComposite((H_ModifyIdExpression*)HNative.H_ChangeInfillType_get_e2(expr), key + "InfillNumber"));
            }

            // NewInfillType*
            {
                HN_VariableExpressionList_Mapper vemap = new HN_VariableExpressionList_Mapper();
                expressionlist[1] = new CompositeNode(key + "NewInfillType", "New infill type", vemap.GetComposite((H_VariableExpressionList*)HNative.H_InfillTypeVariable_get_list(HNative.H_ChangeInfillType_get_e3(expr)), key + "NewInfillType"));
            }
            // Alignment
            {
                // The leaf keeps the address of the choice's value byte, which GetObject later
                // reads.
                System.IntPtr value = new System.IntPtr(HNative.H_Choice_get_value(HNative.H_ChangeInfillType_get_e4(expr)));
                string alignmentText;
                // A value of 0 shows as "Inside". Every other value, such as 1 or 2, shows as
                // "Outside".
                if (*HNative.H_Choice_get_value(HNative.H_ChangeInfillType_get_e4(expr)) == 0)
                {
                    alignmentText = "Inside";
                }
                else
                {
                    alignmentText = "Outside";
                }
                expressionlist[2] = new LeafNode(key + "Alignment", "Alignment", alignmentText, value);
            }
            // Offset
            {
                HN_DblExpression_Mapper dmap = new HN_DblExpression_Mapper();
                expressionlist[3] = new CompositeNode(key + "Offset", "Offset", dmap.GetComposite(HNative.H_ChangeInfillType_get_e5(expr), key + "Offset"));
            }

            return expressionlist;
        }

        unsafe public void GetObject(H_ChangeInfillType* expr, ICompositeNode node)
        {
            HN_ModifyIdExpression_Mapper mmap = new HN_ModifyIdExpression_Mapper();
            mmap.GetObject((H_ModifyIdExpression*)HNative.H_ChangeInfillType_get_e2(expr), (ICompositeNode)node.FindNode("InfillNumber"));
            HN_VariableExpressionList_Mapper vemap = new HN_VariableExpressionList_Mapper();
            vemap.GetObject((H_VariableExpressionList*)HNative.H_InfillTypeVariable_get_list(HNative.H_ChangeInfillType_get_e3(expr)), (ICompositeNode)node.FindNode("NewInfillType"));

            // The alignment is copied as the single byte that the leaf points at. Its
            // "Inside"/"Outside" text plays no part.
            void* pointer = (void*)node.FindNode("Alignment").ObjectPointer;
            *HNative.H_Choice_get_value(HNative.H_ChangeInfillType_get_e4(expr)) = *(byte*)pointer;
            HN_DblExpression_Mapper dmap = new HN_DblExpression_Mapper();
            // The double-expression mapper takes the node first and the native target second, the
            // reverse of the other mappers here.
            dmap.GetObject((ICompositeNode)node.FindNode("Offset"), HNative.H_ChangeInfillType_get_e5(expr));
        }
    }
}
