/*
 * Base node whose ChangeMaterials does nothing unless overridden, and whose RenderableItems array
 * only subclasses can assign.
 */
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;

namespace Welnevan.VisualModeler3.Presentation.Renderables
{
    internal class NodeStub
    {
        public virtual void ChangeMaterials(int[] indices, VisualMaterial[] materials)
        {
        }

        public RenderableItem[] RenderableItems { get; protected set; }
    }
}
