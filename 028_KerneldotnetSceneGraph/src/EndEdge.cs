namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// The marker of an edge end at its node (the end-edge numbers), for the framework's end edge
    /// it shows.
    /// </summary>
    public class EndEdge : GraphElement
    {
        public unsafe EndEdge(object endEdge)
            : base(Module1.EndEdge_New())
        {
            mWireframeRef = endEdge;
        }
    }
}
