using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_ReferencePoint2 class mapper
    /// </summary>
    public class HN_ReferencePoint2_Mapper
    {
    }
}
