// OpenTK GLControl stand-in (stubs/OpenTK.GLControl): a plain WinForms control with a rendering context, made
// when first asked for, that drives no OpenGL.
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform.Windows;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private GraphicsContext _context;

        public IGraphicsContext Context
        {
            get
            {
                return _context ?? (_context = new GraphicsContext(GraphicsMode.CreateSimpleGraphicsMode(),
                    new WinWindowInfo(Handle, null), 2, 1, GraphicsContextFlags.Default));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _context?.Dispose();
            base.Dispose(disposing);
        }
    }
}
