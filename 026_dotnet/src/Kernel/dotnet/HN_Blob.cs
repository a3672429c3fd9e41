namespace Kernel.dotnet
{
    /// <summary>
    /// Managed handle of a native blob, the compressed data that a framework keeps; the memory
    /// buffer writer compresses into it and the reader decompresses from it.
    /// </summary>
    public unsafe class HN_Blob : NativeObject
    {
        public unsafe HN_Blob(HP_Blob* blob)
            : base(blob)
        {
        }
    }
}
