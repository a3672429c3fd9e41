using System;
using System.Collections.Generic;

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
        /// <summary>
        /// Writes the trims chosen for the edges into the variable expressions of the list.
        /// </summary>
        public unsafe void SaveIntoList(H_VariableExpressionListPtr veList)
        {
            Module1.TrimsScene_SaveIntoList(this._nativeScene, veList.ToPointer());
        }

        /// <summary>
        /// The trims groups of the edges selected in the scene.
        /// </summary>
        public unsafe List<HGM_TrimsGroupPtr> GetSelectedItems()
        {
            List<HGM_TrimsGroupPtr> items = new List<HGM_TrimsGroupPtr>();
            int count = Module1.TrimsScene_SelectedCount(this._nativeScene);
            for (int i = 0; i < count; i++)
            {
                items.Add(new HGM_TrimsGroupPtr(Module1.TrimsScene_Selected(this._nativeScene, i)));
            }
            return items;
        }

        private unsafe void regenerateOrUpdateDrawing(HGM_TrimsGroup* group, H_K_BackgroundWorkerEvent* workerEvent)
        {
            Module1.TrimsScene_RegenerateOrUpdate(this._nativeScene, group, workerEvent);
        }
    }
}
