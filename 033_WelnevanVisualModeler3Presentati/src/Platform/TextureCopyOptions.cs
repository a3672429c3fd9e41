using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// How a texture copied into a render target is made: its depth buffer, multisampling and
    /// whether its contents survive switching targets.
    /// </summary>
    internal class TextureCopyOptions
    {
        public DepthFormat DepthFormat { get; }
        public int MultiSampleCount { get; }
        public RenderTargetUsage RenderTargetUsage { get; }

        public TextureCopyOptions(DepthFormat depthFormat, int multiSampleCount, RenderTargetUsage renderTargetUsage)
        {
            DepthFormat = depthFormat;
            MultiSampleCount = multiSampleCount;
            RenderTargetUsage = renderTargetUsage;
        }
    }
}
