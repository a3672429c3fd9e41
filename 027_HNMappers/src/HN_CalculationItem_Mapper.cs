/*
 * Writes a calculation item back from a merged node. Cost type, comment and price are assigned
 * from the native objects their named nodes point to. The value goes through the double expression
 * mapper, and the digit is copied as a raw int.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_CalculationItem_Mapper
    {
        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_CalculationItem</param>
        /// <param name="node">ComposiNode</param>
        public unsafe void GetObject(H_CalculationItem* expr, ICompositeNode node)
        {
            IntPtr calcVar = node.FindNode("CostType").ObjectPointer;
            expr->CalcVar()->Assign((H_CostType*)calcVar.ToPointer());
            new HN_DblExpression_Mapper().GetObject((ICompositeNode)node.FindNode("Value"), expr->Value());
            IntPtr comment = node.FindNode("Comment").ObjectPointer;
            expr->Comment()->Assign((H_String*)comment.ToPointer());
            IntPtr price = node.FindNode("Price").ObjectPointer;
            expr->Price()->Assign((H_DbId*)price.ToPointer());
            // The Digit node must point at a native 32-bit int, whose value is copied directly.
            IntPtr digit = node.FindNode("Digit").ObjectPointer;
            void* digitPointer = digit.ToPointer();
            *expr->Digit() = *(int*)digitPointer;
        }
    }

}
