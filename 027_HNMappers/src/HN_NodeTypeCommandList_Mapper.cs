using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeCommandList class mapper
    /// </summary>
    public class HN_NodeTypeCommandList_Mapper
    {
    }
}
