namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A static support drawn in the scene.
    /// </summary>
    public class Support : Mesh
    {
        public unsafe Support(global::SceneGraph.Mesh* pointer)
            : base(pointer)
        {
        }
    }
}
