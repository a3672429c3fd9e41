/*
 * Defines a mapper class with only a parameterless constructor.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ConstructionSpecialPieceArticle_Mapper
    {
        public HN_ConstructionSpecialPieceArticle_Mapper()
        { }
    }
}
