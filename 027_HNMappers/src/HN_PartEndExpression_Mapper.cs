using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    /// <summary>
    /// Holds no members; it is only created here as mapper1.
    /// </summary>
    public class HN_PartEndExpression_Mapper
    {
        public HN_PartEndExpression_Mapper() {
        }
    }
}
