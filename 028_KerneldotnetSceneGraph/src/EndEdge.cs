namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// The marker of an edge end at a framework node, which carries the end's number.
    /// </summary>
    public class EndEdge : Cylinder
    {
        public unsafe EndEdge(object endEdge)
            : base(Module1.EndEdge_New())
        {
            mWireframeRef = endEdge;
        }
    }
}
