using System;

namespace Kernel.dotnet.Trims
{
    public partial class HN_TrimsScene
    {
        /// <summary>
        /// Routes the kernel's progress for this scene to the worker's event.
        /// </summary>
        public unsafe void SetEventCallback(IntPtr progressCallback, H_K_BackgroundWorkerEvent* workerEvent)
        {
            this._event = workerEvent;
            Module1.BackgroundWorkerEvent_SetProgress(workerEvent, progressCallback);
        }

        /// <summary>
        /// Has the kernel draw the trims group again in the native scene.
        /// </summary>
        private unsafe void regenerateOrUpdateDrawing(HGM_TrimsGroup* group, H_K_BackgroundWorkerEvent* workerEvent)
        {
            Module1.TrimsScene_RegenerateOrUpdate(this._nativeScene, group, workerEvent);
        }
    }
}
