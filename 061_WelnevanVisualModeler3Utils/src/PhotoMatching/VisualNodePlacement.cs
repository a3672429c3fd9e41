using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching
{
    /// <summary>
    /// Places a visualization node in the scene; the host node is the one that carries the
    /// placement and is added to the scene.
    /// </summary>
    public abstract class VisualNodePlacement
    {
        public VisualNode Visualization { get; protected set; }

        protected internal abstract VisualNode VisualizationHostNode { get; }
    }
}
