/*
 * Declares the HN_EdgeTypePartCut_Mapper class, which has no members.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypePartCut_Mapper
    {
    }
}
