namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// The grid under the model.
    /// </summary>
    public class Grid : GraphElement, IGridReleasable
    {
        public unsafe Grid()
            : base(Module1.Grid_New())
        {
        }

        /// <summary>
        /// Fits the grid to the bounding box of the element.
        /// </summary>
        public unsafe void Update(GraphElement element)
        {
            Module1.Grid_Update((global::SceneGraph.GraphElement*)ToPointer(), (global::SceneGraph.GraphElement*)element.ToPointer());
        }
    }
}
