/*
 * Declares the HN_EdgeTypeGap_Mapper class, which has no members.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeGap_Mapper
    {
    }
}
