using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Only writes back: it replaces the id from the "Id" node and restores the value-expression
    /// base.
    /// </summary>
    unsafe public class HN_DbTypeIdExpression_Mapper
    {
        public HN_DbTypeIdExpression_Mapper() { }
        public void GetObject(H_DbTypeIdExpression* expr,ICompositeNode node)
        {
            {
                IntPtr ptr = node.FindNode("Id").ObjectPointer;
                // The pointer comes from the node, and Replace takes that id into this expression.
                expr->Id()->Replace((H_DbTypeId*)ptr.ToPointer());
            }

            HN_ValueExpression_Mapper.GetObject((ICompositeNode)node.FindNode(".IH_ValueExpression"), (H_ValueExpression*)expr);
            
            
        }
    }
}
