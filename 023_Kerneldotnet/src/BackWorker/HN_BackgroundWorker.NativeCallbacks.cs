using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.BackWorker
{
    public partial class HN_BackgroundWorker
    {
        /// <summary>
        /// Native entry of ReportProgress, handed to the kernel job.
        /// </summary>
        protected IntPtr m_ReportProgressCallBack;

        /// <summary>
        /// Makes the progress and cancel delegates callable from the kernel: each is pinned by its
        /// GCHandle, and the cancel check is given to the native event.
        /// </summary>
        protected unsafe void Init()
        {
            this.m_ReportProgressHandler = new ReportProgressHandler(this.ReportProgress);
            this.m_gc_progress_handle = GCHandle.Alloc(this.m_ReportProgressHandler);
            this.m_ReportProgressCallBack = Marshal.GetFunctionPointerForDelegate(this.m_ReportProgressHandler);
            this.m_IsCanceledHandler = new IsCanceledHandler(this.IsCanceled);
            this.m_gc_iscanceled_handle = GCHandle.Alloc(this.m_IsCanceledHandler);
            Module1.BackgroundWorkerEvent_SetIsCanceled(this.m_event, Marshal.GetFunctionPointerForDelegate(this.m_IsCanceledHandler));
        }
    }
}
