/*
 * Declares a mapper class with no members; it maps nothing.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_Color_Mapper
    {
    }
}
