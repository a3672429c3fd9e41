// OpenTK stand-in (stubs/OpenTK): rendering contexts. A context drives no OpenGL; it keeps its mode and window and
// becomes the current context when made current.
using System;
using OpenTK.Platform;

namespace OpenTK.Graphics
{
    public enum GraphicsContextFlags { Default }

    public class GraphicsMode
    {
        public int Samples { get; private set; }

        public static GraphicsMode CreateSimpleGraphicsMode() => new GraphicsMode();
    }

    public interface IGraphicsContext : IDisposable
    {
        GraphicsMode GraphicsMode { get; }
        bool IsDisposed { get; }
        void MakeCurrent(IWindowInfo window);
        void SwapBuffers();
    }

    public class GraphicsContext : IGraphicsContext
    {
        [ThreadStatic] private static GraphicsContext _current;
        private IWindowInfo _window;

        public GraphicsContext(GraphicsMode mode, IWindowInfo window, int major, int minor, GraphicsContextFlags flags)
        {
            GraphicsMode = mode;
            _window = window;
        }

        /// <summary>The context made current on this thread, or null.</summary>
        public static GraphicsContext CurrentContext => _current;

        public GraphicsMode GraphicsMode { get; }
        public bool IsDisposed { get; private set; }

        public void MakeCurrent(IWindowInfo window)
        {
            if (IsDisposed) throw new ObjectDisposedException(nameof(GraphicsContext));
            _window = window;
            _current = window == null ? null : this;
        }

        public void LoadAll() { }
        public void SwapBuffers() { }

        public void Dispose()
        {
            if (_current == this) _current = null;
            IsDisposed = true;
        }
    }
}
