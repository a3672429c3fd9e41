using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeMethodExpression class mapper
    /// </summary>
    public class HN_NodeMethodExpression_Mapper
    {
    }
}
