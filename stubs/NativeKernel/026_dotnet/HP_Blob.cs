// Native-kernel stand-in (stubs/NativeKernel/026_dotnet): the native blob that a framework keeps its compressed
// data in, as this stand-in lays it out: a block of native memory and its length in bytes.

/// <summary>
/// Native blob: CompressBlob fills it, DecompressBlob reads it. A zeroed blob is empty.
/// </summary>
public unsafe struct HP_Blob
{
    internal byte* data;
    internal ulong size;
}
