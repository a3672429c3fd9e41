using GenericHost;

namespace HN_Mappers
{
    /// <summary>
    /// Only a constructor is defined.
    /// </summary>
    unsafe public class HN_Point3DDefinition_Mapper
    {
        public HN_Point3DDefinition_Mapper() { }
        
    }
}
