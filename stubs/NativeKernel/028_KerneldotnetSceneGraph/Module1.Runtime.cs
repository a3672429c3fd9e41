// Native-kernel stand-in (not the project's code): the scene graph's global display switches.
internal unsafe partial class Module1
{
    /// <summary>Whether infill normals are shown.</summary>
    internal static readonly bool* foi = (bool*)NativeHeap.Single("foi", 1);

    /// <summary>Whether node coordinates are shown.</summary>
    internal static readonly bool* foj = (bool*)NativeHeap.Single("foj", 1);
}
