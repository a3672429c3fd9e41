/*
 * Holds an empty mapper class with only a parameterless constructor.
 */
using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    public class HN_NodeTypePlane3ExpressionList_Mapper
    {
        public HN_NodeTypePlane3ExpressionList_Mapper() {
        }
    }
}
