using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Holds no mapping members; only a constructor is defined.
    /// </summary>
    unsafe public class HN_Framework_Mapper
    {
        public HN_Framework_Mapper() { }
        
    }
}
