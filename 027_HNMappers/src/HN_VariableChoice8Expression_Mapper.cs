using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Only a constructor is defined.
    /// </summary>
    unsafe public class HN_VariableChoice8Expression_Mapper
    {
        public HN_VariableChoice8Expression_Mapper() { }
        
    }
}
