/*
 * Points drawing at the device's back buffer, sized to the rendering context's viewport; there is
 * nothing to undo afterwards.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// The device's back buffer, the target of on-screen rendering.
    /// </summary>
    internal class DefaultRenderTarget : IRenderTarget
    {
        private readonly GraphicsDevice _device;

        public DefaultRenderTarget(GraphicsDevice device)
        {
            _device = device;
        }

        public void Activate(RenderingContext rc)
        {
            _device.SetRenderTarget(null);
            // Set after the switch, because selecting a target resets the viewport to cover that
            // target.
            _device.Viewport = new Viewport(0, 0, rc.ViewportWidth, rc.ViewportHeight);
        }

        public void Deactivate()
        {
        }
    }
}
