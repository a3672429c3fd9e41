/*
 * Declares the mapper class only; its body has no members.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeToInfillVariableList_Mapper
    {
    }
}
