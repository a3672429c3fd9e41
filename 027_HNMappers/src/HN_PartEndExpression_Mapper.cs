using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    /// <summary>
    /// Writes a merged part end back through the mapper of its own class.
    /// </summary>
    public class HN_PartEndExpression_Mapper
    {
        public HN_PartEndExpression_Mapper() {
        }

        public unsafe void GetObject(H_PartEndExpression* expr, ICompositeNode node)
        {
            Module1.ToObjectOfClass(expr, null, node);
        }

        public unsafe void GetObject(long expr, ICompositeNode node)
        {
            GetObject((H_PartEndExpression*)expr, node);
        }
    }
}
