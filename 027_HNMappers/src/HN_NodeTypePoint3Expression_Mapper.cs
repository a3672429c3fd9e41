using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypePoint3Expression class mapper
    /// </summary>
    public class HN_NodeTypePoint3Expression_Mapper
    {
    }
}
