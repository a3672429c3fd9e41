using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps extra piece articles. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_ConstructionExtraPieceArticle_Mapper
    {
    }
}
