using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A billboard at a position that turns its children about the vertical axis only.
    /// </summary>
    public class VerticalBillboard : Billboard
    {
        public VerticalBillboard(vec3 position)
            : base(new vec3(0f, 0f, 1f), position)
        {
        }
    }
}
