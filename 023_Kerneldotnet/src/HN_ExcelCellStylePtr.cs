/*
 * Wraps a native cell-style pointer through its base class and calls the base Release on both
 * explicit dispose and finalization, so cleanup is the same either way.
 */
namespace Kernel.dotnet
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using System.Security;

    public partial class HN_ExcelCellStylePtr : ExcelCellStyleBase, IDisposable
    {
        public unsafe HN_ExcelCellStylePtr(H_ExcelCellStyle* t) : base(t)
        {
        }

        private void ReleaseOnDispose()
        {
            this.Release();
        }
        private void ReleaseOnFinalize()
        {
            this.Release();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call Release, so which path runs does not change what is freed.
            if (disposing)
            {
                // C++ Destructor
                this.ReleaseOnDispose();
            }
            else
            {
                // C++ Finalizer
                this.ReleaseOnFinalize();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
