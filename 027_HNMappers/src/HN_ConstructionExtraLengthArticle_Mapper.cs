using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps extra length articles. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_ConstructionExtraLengthArticle_Mapper
    {
    }
}
