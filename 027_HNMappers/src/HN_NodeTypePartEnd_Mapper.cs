using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypePartEnd class mapper
    /// </summary>
    public class HN_NodeTypePartEnd_Mapper
    {
    }
}
