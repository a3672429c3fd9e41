/*
 * Sets up a background worker that generates the given trims groups in a scene. The constructor
 * keeps the scene and item list, turns on progress reporting, runs Init and registers the progress
 * callback with the scene. Disposal runs on the managed path and hands native cleanup to the base
 * class.
 */
using System.Runtime.ExceptionServices;
using Kernel.dotnet.Trims;

namespace Kernel.dotnet.BackWorker
{
    public class HN_TrimsGenerateBKWorker : HN_BackgroundWorker
    {
        private HN_TrimsScene _scene;

        /// <summary>
        /// Lista de items que se deben generar.
        /// </summary>
        private System.Collections.Generic.List<HGM_TrimsGroupPtr>
            _items;

        public unsafe HN_TrimsGenerateBKWorker(
            HN_TrimsScene scene,
            System.Collections.Generic.List<HGM_TrimsGroupPtr> itemsToGenerate)
        {
            _scene = scene;
            _items = itemsToGenerate;

            try
            {
                WorkerReportsProgress = true;
                Init();

                // Gives the scene the progress callback together with the native event allocated
                // by the base constructor.
                _scene.SetEventCallback(m_ReportProgressCallBack, m_event);
            }
            catch
            {
                // A throwing constructor returns no object that could be disposed later. The base
                // dispose therefore frees the native event and GC handles here before the
                // exception propagates.
                base.Dispose(true);
                throw;
            }
        }

        private void disposeManaged()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // On the finalizer path only the base runs, and it releases the native resources.
            if (!disposing)
            {
                base.Dispose(false);
                return;
            }
            try
            {
                this.disposeManaged();
            }
            finally
            {
                base.Dispose(true);
            }
        }
    }
}
