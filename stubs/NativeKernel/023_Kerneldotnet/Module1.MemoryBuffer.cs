// Native-kernel stand-in (not the project's code): the framework's stored blob, which the
// memory buffer of part 026 compresses into and decompresses from.
internal unsafe partial class Module1
{
    /// <summary>The blob that holds the framework's serialized data: the same block on every call.</summary>
    internal static HP_Blob* fyz(H_3DFramework* framework)
    {
        return NativeHeap.Member<HP_Blob>(framework, "fyz");
    }
}
