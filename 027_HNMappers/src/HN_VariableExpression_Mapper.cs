using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps variable expressions. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_VariableExpression_Mapper
    {
    }
}
