using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeStraightLine3Expression class mapper
    /// </summary>
    public class HN_NodeTypeStraightLine3Expression_Mapper
    {
    }
}
