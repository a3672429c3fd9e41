/*
 * Declares a mapper class with only a parameterless constructor.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_Point3DDefinitionExpression_Mapper
    {
        public HN_Point3DDefinitionExpression_Mapper() { }
        
    }
}
