using System;

namespace Welnevan.ProductModeling.Utils
{
    /// <summary>
    /// The dispose pattern: managed resources are released on Dispose only, unmanaged ones on
    /// Dispose or finalization; both at most once.
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        public bool IsDisposed { get; private set; }

        ~DisposableBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            if (disposing)
                DisposeManaged();
            DisposeUnmanaged();
            IsDisposed = true;
        }

        protected virtual void DisposeManaged()
        {
        }

        protected virtual void DisposeUnmanaged()
        {
        }
    }
}
