/*
 * Sets up a background worker that initialises trims for an edge type. It keeps the scene, edge
 * and variable expression list, and exposes five public item lists for covers, flashings, window
 * cills, middle trims and walls. Construction turns on progress reporting, runs Init and registers
 * the progress callback with the scene. initializeLists fills the lists from the edge and puts
 * placeholder entries at their head. SetFromJobItem and GetResultInitialization write and read
 * flags kept on the worker.
 */
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Kernel.dotnet.Trims;

namespace Kernel.dotnet.BackWorker
{
    public class HN_TrimsInitBKWorker : HN_BackgroundWorker
    {
        private HN_TrimsScene _trims;

        private HP_EdgeTypePtr _edge;

        private H_VariableExpressionListPtr _veList;

        private bool _fromJobItem;

        private bool _resultInitialization;

        public List<HN_ContentItem> CoversList;

        public List<HN_ContentItem> FlashingsList;

        public List<HN_ContentItem> WindowCillsList;

        public List<HN_ContentItem> MiddleTrimsList;

        public List<HN_ContentItem> WallsList;

        public unsafe HN_TrimsInitBKWorker(HN_TrimsScene trims, HP_EdgeTypePtr edge, H_VariableExpressionListPtr veList)
        {
            _trims = trims;
            _edge = edge;
            _veList = veList;

            // The lists start empty and are public fields, so callers read whatever
            // initializeLists has put in them.
            CoversList = new List<HN_ContentItem>();
            FlashingsList = new List<HN_ContentItem>();
            WindowCillsList = new List<HN_ContentItem>();
            MiddleTrimsList = new List<HN_ContentItem>();
            WallsList = new List<HN_ContentItem>();

            try
            {
                WorkerReportsProgress = true;
                Init();

                _trims.SetEventCallback(m_ReportProgressCallBack, m_event);
            }
            catch
            {
                // A throwing constructor returns no object that could be disposed later. The base
                // dispose therefore frees the native event and GC handles before the exception
                // propagates.
                base.Dispose(true);
                throw;
            }
        }

        private void disposeManaged()
        {
        }

        public void SetFromJobItem(bool fromJobItem)
        {
            _fromJobItem = fromJobItem;
        }

        public bool GetResultInitialization()
        {
            return _resultInitialization;
        }

        private void initializeLists(bool fromJobItem)
        {
            // Argument order is covers, window cills, flashings, middle trims, walls. Window cills
            // come before flashings here, unlike the order in which the fields are declared.
            _edge.GetTrimsLists(CoversList, WindowCillsList, FlashingsList,
                MiddleTrimsList, WallsList);

            // Relleno por defecto:
            var defaultId = string.Empty;
            // One instance is inserted at index 0 of all five lists, so the lists share the same
            // default entry object.
            var defaultItem = new HN_ContentItem(
                new HN_PermanentDataId(defaultId, ","), defaultId);
            CoversList.Insert(0, defaultItem);
            FlashingsList.Insert(0, defaultItem);
            WindowCillsList.Insert(0, defaultItem);
            MiddleTrimsList.Insert(0, defaultItem);
            WallsList.Insert(0, defaultItem);

            // Without a job item each list reads [default, edge items...].
            if (!fromJobItem)
            {
                return;
            }

            // Relleno heredado (del acopio):
            var description = string.Empty;
            // Inserted at index 0 after the default, so with a job item each list reads
            // [inherited, default, edge items...].
            var inheritedItem = new HN_ContentItem("$inherited", description);
            CoversList.Insert(0, inheritedItem);
            FlashingsList.Insert(0, inheritedItem);
            WindowCillsList.Insert(0, inheritedItem);
            MiddleTrimsList.Insert(0, inheritedItem);
            WallsList.Insert(0, inheritedItem);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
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
