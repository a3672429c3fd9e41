using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.BackWorker
{
    public partial class HN_BackgroundWorker : BackgroundWorker
    {
        /// <summary>
        /// Evento que se pasará al módulo de C++ que será controlado por el worker.
        /// </summary>
        public unsafe H_K_BackgroundWorkerEvent* m_event;

        /// <summary>
        /// Not read by any code in this class.
        /// </summary>
        private bool m_doCleanUpGroup;

        /// <summary>
        /// GCHandle que controla el punto de referencia para pasar un delegado
        /// de comunicación de progreso.
        /// </summary>
        private GCHandle m_gc_progress_handle;

        /// <summary>
        /// GCHandle que controla el punto de referencia para pasar un delegado
        /// de comunicación de la condición de cancelación de la ejecución.
        /// </summary>
        private GCHandle m_gc_iscanceled_handle;

        /// <summary>
        /// Delegado con el método que se llama desde el proceso dentro de C++.
        /// </summary>
        private ReportProgressHandler m_ReportProgressHandler;

        /// <summary>
        /// Delegado con el método que se llama desde el proceso dentro de C++.
        /// </summary>
        private IsCanceledHandler m_IsCanceledHandler;

        /// <summary>
        /// Allocates the native event block that gets passed to C++ code; on failure the worker is
        /// disposed before rethrowing.
        /// </summary>
        public unsafe HN_BackgroundWorker()
        {
            try
            {
                DoWork += this.Run;
                // 40 bytes, and the same size is given to both deletes; keep all three in step.
                var memory = (H_K_BackgroundWorkerEvent*)Module1.@new(40uL);
                H_K_BackgroundWorkerEvent* workerEvent;
                try
                {
                    // If the native constructor throws, the raw memory is freed here so it is not
                    // leaked.
                    workerEvent = memory != null ? Module1.guc(memory) : null;
                }
                catch
                {
                    Module1.delete(memory, 40uL);
                    throw;
                }
                this.m_event = workerEvent;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        private void disposeManaged()
        {
        }

        /// <summary>
        /// Frees both GC handles and the native event; m_event is set to null afterwards so a
        /// second call does nothing.
        /// </summary>
        private unsafe void releaseNative()
        {
            if (this.m_gc_progress_handle.IsAllocated)
            {
                this.m_gc_progress_handle.Free();
            }
            if (this.m_gc_iscanceled_handle.IsAllocated)
            {
                this.m_gc_iscanceled_handle.Free();
            }
            H_K_BackgroundWorkerEvent* ptr = this.m_event;
            if (ptr != null)
            {
                H_K_BackgroundWorkerEvent* e = ptr;
                // Destroys the native event before its memory is released.
                Module1.gub(e);
                Module1.delete(this.m_event, 40uL);
                this.m_event = null;
            }
        }

        /// <summary>
        /// Runs as the DoWork handler; the base version only releases native resources.
        /// </summary>
        public virtual void Run(object sender, DoWorkEventArgs e)
        {
            this.releaseNative();
        }

        public virtual unsafe void RaiseEvent(H_K_BackgroundWorkerEvent* e)
        {
        }

        /// <summary>
        /// Lets native code poll for cancellation through the worker.
        /// </summary>
        private bool IsCanceled()
        {
            return this.CancellationPending;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Native resources are released here on both the dispose and finalizer paths.
            if (!disposing)
            {
                try
                {
                    this.releaseNative();
                    return;
                }
                finally
                {
                    base.Dispose(false);
                }
            }
            try
            {
                this.disposeManaged();
                this.releaseNative();
            }
            finally
            {
                base.Dispose(true);
            }
        }
    }
}
