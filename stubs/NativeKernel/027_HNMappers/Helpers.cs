// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the kernel's string helpers
// that the mappers call by their own names.
using HN_Mappers;

internal static unsafe class homedir64
{
    internal static char* charPtr(void* a0)
    {
        return Module1.StringChars(a0);
    }
}

internal static unsafe class StringHelper
{
    internal static string SStringMemberToString(void* a0)
    {
        return Module1.StringText(a0);
    }
}
