// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): what the device's resources share: the device, a name
// and disposal.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class GraphicsResource : IDisposable
    {
        protected GraphicsResource(GraphicsDevice device) { GraphicsDevice = device; }

        public GraphicsDevice GraphicsDevice { get; }
        public string Name { get; set; }
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            IsDisposed = true;
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
