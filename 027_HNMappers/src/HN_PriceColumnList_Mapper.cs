using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps price column lists. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_PriceColumnList_Mapper
    {
    }
}
