/*
 * Declares the mapper class only; its body has no members.
 */
using HMerge.Base;
using static MergeKernel.KernelNative;
using static MergeKernel.NTypes;

namespace HN_Mappers
{
    public class HN_EdgeTypeCommand_Mapper
    {
    }
}
