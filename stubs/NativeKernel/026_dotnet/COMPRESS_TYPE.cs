// Native-kernel stand-in (stubs/NativeKernel/026_dotnet): the compression method that CompressBlob takes.

/// <summary>
/// How CompressBlob packs a buffer; the default is Deflate.
/// </summary>
public enum COMPRESS_TYPE
{
    COMPRESS_DEFAULT = 0
}
