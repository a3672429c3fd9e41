/*
 * Wraps a native configuration pointer and lazily hands out a cached HN_DimensionConfiguration
 * built from it. Disposal clears the base pointer, and the finalizer route re-enters the public
 * Dispose to reach the same result.
 */
namespace Kernel.dotnet
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using System.Security;

    public unsafe class HN_OtherConfiguration : OtherConfigurationBase, IDisposable
    {
        public HN_OtherConfiguration(H_OtherConfiguration* t) : base(t)
        {
        }

        /// <summary>
        /// DimensionConfiguration
        /// </summary>
        private HN_DimensionConfiguration _dimensionConfiguration;

        private void DisposeOnFinalize()
        {
            this.Dispose();
        }
        private void ClearPointer()
        {
            this.pointer = null;
        }

        /// <summary>
        /// DimensionConfiguration
        /// </summary>
        public HN_DimensionConfiguration GetDimensionConfiguration()
        {
            // Created once from the pointer returned by Module1.ggy. Later calls return the cached
            // wrapper, so all callers share one instance.
            if(_dimensionConfiguration == null)
            {
                _dimensionConfiguration = new HN_DimensionConfiguration(Module1.ggy(pointer));
            }
            return _dimensionConfiguration;
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The false branch calls Dispose(), which runs Dispose(true), so both paths clear the
            // pointer.
            if (disposing)
            {
                // C++ Destructor
                this.ClearPointer();
            }
            else
            {
                // C++ Finalizer
                this.DisposeOnFinalize();
            }
        }

        public void Dispose()
        {
            // SuppressFinalize after clearing keeps the finalizer route from running again.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
