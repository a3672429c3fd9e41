namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A polygon of a scene graph shape.
    /// </summary>
    public class SGPolygon : GraphElement
    {
        public unsafe SGPolygon(global::SceneGraph.SGPolygon* pointer)
            : base((global::SceneGraph.GraphElement*)pointer)
        {
        }
    }
}
