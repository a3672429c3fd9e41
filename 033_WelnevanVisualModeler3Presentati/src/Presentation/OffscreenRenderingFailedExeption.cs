using System;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Rendering into an offscreen target (a bitmap, a texture, a stencil) is off or failed.
    /// </summary>
    public class OffscreenRenderingFailedExeption : GraphicsException
    {
        public OffscreenRenderingFailedExeption(string message)
            : base(message)
        {
        }

        public OffscreenRenderingFailedExeption(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
