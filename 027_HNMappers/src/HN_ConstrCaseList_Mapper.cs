using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps constr case lists. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_ConstrCaseList_Mapper
    {
    }
}
