/*
 * Wraps a native job pointer and steps through a list of print entries one at a time, raising an
 * event for each selected entry and a final event once the list runs out. The current index starts
 * at -1, so the first SetNextSelectedJobItem call selects entry 0. The same index picks the native
 * job item pointer from _jobItems, and the per-item material calls use that pointer. The job-level
 * material calls and the transport-distance setter pass the job pointer straight to native
 * routines. Transport state lives in an HN_EPDTransportList created in the constructor and exposed
 * through TransportList.
 */
namespace Kernel.dotnet.EPD
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using System.Security;
    using System.Collections.ObjectModel;

    public unsafe partial class HN_EPDManager : IDisposable
    {
        private Int32 MaterialCountForSum;

        /// <summary>
        /// Jobのポインタ
        /// </summary>
        private IntPtr _pJob;

        /// <summary>
        /// Holds -1 until the first selection. Only SetNextSelectedJobItem advances it, and once it
        /// passes the end each further call moves it further past Count.
        /// </summary>
        private Int32 _currentlyPrintedIndex;

        /// <summary>
        /// The count of this list decides when selection ends, and its entries are what the event
        /// handlers receive.
        /// </summary>
        private List<HN_EPDJobInfo> _printInformation;

        /// <summary>
        /// Read by CurrentJobItem at the same index as _printInformation, so the two lists are
        /// expected to stay aligned entry for entry.
        /// </summary>
        private List<IntPtr> _jobItems;

        private HN_EPDTransportList _transportList;

        /// <summary>
        /// Backing delegate for OnJobItemSelectedEvent; a single delegate carries both the
        /// per-entry notification and the end-of-list notification.
        /// </summary>
        private OnJobItemSelectedHandler _onJobItemSelected;

        /// <summary>
        /// 現在印刷中のJobItemのインデックス
        /// </summary>
        private Int32 CurrentlyPrintedIndex
        {
            get
            {
                return _currentlyPrintedIndex;
            }
            set
            {
                this._currentlyPrintedIndex = value;
            }
        }

        /// <summary>
        /// 印刷対象の情報
        /// </summary>
        private List<HN_EPDJobInfo> PrintInformation
        {
            get
            {
                return _printInformation;
            }
            set
            {
                this._printInformation = value;
            }
        }

        /// <summary>
        /// JobItemのリスト
        /// </summary>
        private List<IntPtr> JobItems
        {
            get
            {
                return _jobItems;
            }
            set
            {
                this._jobItems = value;
            }
        }

        /// <summary>
        /// 現在対象のJobのポインタ
        /// </summary>
        private H_Job* CurrentJob
        {
            get
            {
                return (H_Job*)_pJob.ToPointer();
            }
        }

        /// <summary>
        /// 現在印刷中のJobItemのポインタ
        /// </summary>
        private H_JobItem* CurrentJobItem
        {
            get
            {
                // The list indexer throws ArgumentOutOfRangeException when the index is outside
                // 0..Count-1, including the initial -1, so read this only after a selection lands
                // inside _jobItems.
                return (H_JobItem*) _jobItems[_currentlyPrintedIndex].ToPointer();
            }
        }

        /// <summary>
        /// EPDTransportListManager
        /// </summary>
        HN_EPDTransportList EPDTransportListManager
        {
            get
            {
                return _transportList;
            }
            set
            {
                this._transportList = value;
            }
        }

        /// <summary>
        /// JobItem変更時イベント
        /// </summary>
        public event OnJobItemSelectedHandler OnJobItemSelectedEvent
        {
            // Synchronized locks the instance for the accessor, so concurrent add and remove calls
            // cannot lose a handler while combining delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onJobItemSelected = (OnJobItemSelectedHandler)Delegate.Combine(_onJobItemSelected, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onJobItemSelected = (OnJobItemSelectedHandler)Delegate.Remove(_onJobItemSelected, value); }
        }

        /// <summary>
        /// 運搬リスト
        /// </summary>
        public ObservableCollection<string> TransportList
        {
            get
            {
                return _transportList.TransportList;
            }
        }

        /// <summary>
        /// EPDManager
        /// Job情報は必須である
        /// </summary>
        public HN_EPDManager(IntPtr pJob)
        {
            this._pJob = pJob;

            // Starting at -1 lets the first increment in SetNextSelectedJobItem land on index 0.
            this._currentlyPrintedIndex = -1;

            _printInformation = new List<HN_EPDJobInfo>();
            _jobItems = new List<IntPtr>();

            _transportList = new HN_EPDTransportList();
        }

        /// <summary>
        /// 現在印刷中のJobItemオブジェクトを取得する
        /// </summary>
        /// <returns></returns>
        public H_JobItemPtr GetJobItemObject()
        {
            // A stored IntPtr.Zero turns into a null pointer here, so the caller gets null instead
            // of a wrapper around an empty pointer.
            if (CurrentJobItem == null)
            {
                return null;
            }
            return new H_JobItemPtr(CurrentJobItem);
        }

        /// <summary>
        /// Jobの中のJobItemの印刷開始位置を更新して次IDがしていされているか判定する
        /// </summary>
        /// <returns>次JobItemのIDが有効か</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetNextSelectedJobItem()
        {
            OnJobItemSelectedHandler finishedHandler;
            OnJobItemSelectedHandler selectedHandler;
            HN_EPDJobInfo jobInfo = null;
            int index;
            // Example with two entries: successive calls move the index -1→0 (handler gets entry 0
            // and true), 0→1 (entry 1 and true), then 1→2 (handler gets null and false, and the
            // method returns false).
            this.CurrentlyPrintedIndex = CurrentlyPrintedIndex + 1;
            if (this.PrintInformation.Count <= this.CurrentlyPrintedIndex)
            {
                // Copying the delegate to a local before the null check means a handler removed on
                // another thread between the check and the call cannot cause a null invocation.
                finishedHandler = this._onJobItemSelected;
                if (finishedHandler != null)
                {
                    finishedHandler.Invoke(null, false);
                }
                return false;
            }
            index = CurrentlyPrintedIndex;
            jobInfo = PrintInformation[index];
            selectedHandler = this._onJobItemSelected;
            if (selectedHandler != null)
            {
                selectedHandler.Invoke(jobInfo, true);
            }
            return true;
        }

        /// <summary>
        /// 運搬リストを初期化する
        /// </summary>
        public void InitTransportList()
        {
            this._transportList.Init();
        }

        /// <summary>
        /// 運搬リストに入力された値を設定する
        /// </summary>
        /// <param name="value"></param>
        public void SetTransportDistanceList(List<KeyValuePair<string, double>> value)
        {
            // The job pointer is passed along with the pairs so the transport list can apply the
            // entered distances to the native job.
            this._transportList.SetTransportDistanceList(value, this._pJob);
        }

        /// <summary>
        /// Jobの材料を削除します
        /// </summary>
        public void DeleteMaterialList()
        {
            // A zero job pointer makes this a no-op instead of handing null to the native routine.
            if (_pJob != IntPtr.Zero)
            {
                Module1.fpz((H_Job*)_pJob.ToPointer());
            }
        }

        /// <summary>
        /// Jobの材料を表計算する。必ず、Jobの中のJobItemの中の材料を設定してから呼び出すこと
        /// </summary>
        public void CreateMaterialList()
        {
            if (_pJob != IntPtr.Zero)
            {
                Module1.fpy((H_Job*)_pJob.ToPointer());
            }
        }

        public void JobItemDeleteMaterialList()
        {
            // Works on the item chosen by the current index, so the same index preconditions as
            // CurrentJobItem apply.
            if(CurrentJobItem!=null)
            {
                Module1.fpx(CurrentJobItem);
            }
        }

        /// <summary>
        /// JobItemの材料を表計算する
        /// </summary>
        public void JobItemCreateMaterialList()
        {
            if (CurrentJobItem != null)
            {
                Module1.fpw(CurrentJobItem);
            }
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // SuppressFinalize after the explicit dispose keeps the finalizer from running the
            // cleanup a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
