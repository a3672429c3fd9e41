/*
 * A background worker that reports progress and holds a raw pointer to a native HUpdateManager
 * supplied through SetUpdateManager. The constructor disposes the base worker if setup throws;
 * Dispose runs managed cleanup before base disposal.
 */
namespace Kernel.dotnet.BackWorker
{
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using Update;
    using Kernel.dotnet.AutoUpdateDB;


    public class HN_UpdateBKWorker : HN_BackgroundWorker
    {
        /// <summary>
        /// Null until SetUpdateManager is called; nothing in this class dereferences or frees it.
        /// </summary>
        private unsafe HUpdateManager* m_pUpdateManager;
        
        public unsafe HN_UpdateBKWorker()
        {
            bool initialized = false;
            try
            {
                m_pUpdateManager = null;
                base.WorkerReportsProgress = true;
                Init();
                initialized = true;
            }
            finally
            {
                // initialized stays false only when an exception escaped, so the half-built worker
                // is disposed before the exception propagates.
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        private void ReleaseManagedResources()
        {
        }

        public unsafe void SetUpdateManager(HUpdateManager* p_Hmanager)
        {
            m_pUpdateManager = p_Hmanager;
        }

        /// <summary>
        /// Libera la memoria atada como lo han indicado los autores
        /// http://msdn.microsoft.com/es-es/library/ff647790.aspx
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    // In finally so base disposal still runs if managed cleanup throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
