// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the kernel functions that
// the merge mappers import statically.
using HN_Mappers;

namespace MergeKernel
{
internal static unsafe class KernelNative
{
    internal static void Kernel_set_char(void* a0, H_String* a1)
    {
        Module1.StringAssign(a0, a1);
    }

    internal static string kv_VznamGetTypName(ushort a0)
    {
        return "";
    }
}

internal static unsafe class NTypes
{

}
}
