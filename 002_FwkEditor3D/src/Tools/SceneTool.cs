/*
 * Base for tools that act on a scene given at construction and never reassigned afterwards.
 */
using Presentation.Winforms.GraphicPanel;
using Framework3D.VirtualDatabase;

namespace FwkEditor3D.Tools
{
    public abstract class SceneTool : Tool
    {
        public FrameworkScene Scene { get; private set; }

        public SceneTool(FrameworkScene scene)
        {
            Scene = scene;
        }
    }
}
