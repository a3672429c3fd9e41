using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinitionLineShift class mapper
    /// </summary>
    public class HN_Line3DDefinitionLineShift_Mapper
    {
    }
}
