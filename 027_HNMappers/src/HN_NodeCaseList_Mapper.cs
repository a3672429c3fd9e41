using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeCaseList class mapper
    /// </summary>
    public class HN_NodeCaseList_Mapper
    {
    }
}
