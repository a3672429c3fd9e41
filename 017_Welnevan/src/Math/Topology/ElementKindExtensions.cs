namespace Welnevan.Math.Topology
{
    /// <summary>
    /// Tests of the element kinds a filter asks for.
    /// </summary>
    public static class ElementKindExtensions
    {
        public static bool ContainsVert(this ElementKind kind) => (kind & ElementKind.Vertex) != 0;

        public static bool ContainsEdge(this ElementKind kind) => (kind & ElementKind.Edge) != 0;

        public static bool ContainsFace(this ElementKind kind) => (kind & ElementKind.Face) != 0;
    }
}
