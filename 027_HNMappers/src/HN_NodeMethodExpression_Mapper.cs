using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeMethodExpression class mapper
    /// </summary>
    public class HN_NodeMethodExpression_Mapper
    {
        public unsafe void GetObject(H_NodeMethodExpression* expr, ICompositeNode node)
        {
            Module1.ToObjectOfClass(expr, null, node);
        }

        public unsafe void GetObject(long expr, ICompositeNode node)
        {
            GetObject((H_NodeMethodExpression*)expr, node);
        }

        /// <summary>
        /// The record's vtable pointer, its first 8 bytes: it tells the record's class.
        /// </summary>
        public static unsafe long GetVTablePtr(H_NodeMethodExpression* expr)
        {
            return *(long*)expr;
        }
    }
}
