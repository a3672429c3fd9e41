using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Only a constructor is defined.
    /// </summary>
    unsafe public class HN_VariableInt32Expression_Mapper
    {
        public HN_VariableInt32Expression_Mapper() { }
        
    }
}
