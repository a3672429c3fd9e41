/*
 * Run accepts a renderer and does nothing, so calling it has no effect.
 */
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform.Windows;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    public static class TestRenderBuffer
    {
        public static void Run(IRenderer rrr)
        {
        }

    }
}
