using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps SF matching lists. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_SFMatchingList_Mapper
    {
    }
}
