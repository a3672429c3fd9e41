/*
 * Holds the state of a selected node position: two rank paths, a node type for each, and a flag
 * saying whether the rank is refreshed beforehand. Each property reads or writes its backing field
 * directly with no checks. Disposal goes through the protected Dispose(bool), which picks either
 * the managed or the unmanaged release step.
 */
using System;
namespace HNC
{
    public class HN_PositionNode : IDisposable
    {
        /// <summary>
        /// Both paths start as empty strings rather than null, so they can be compared or joined
        /// before any path is set.
        /// </summary>
        private string m_sLatestSelectedNodeRankPath = "";
        private string m_sLatestSelectedNodeRankBeforeCreationPath = "";
        private HNC.VELRANEX_pt_type m_iTypeNodeRank = HNC.VELRANEX_pt_type.NONE;
        private HNC.VELRANEX_pt_type m_iTypeBeforeCreationPath = HNC.VELRANEX_pt_type.NONE;
        /// <summary>
        /// Defaults to YES, so a new instance asks for a refresh unless a caller turns it off.
        /// </summary>
        private HNC.E_RANK_RETRIEVE_NODE m_bRefreshRankBefore = HNC.E_RANK_RETRIEVE_NODE.YES;
        private void ReleaseUnmanaged()
        { }

        private void ReleaseManaged()
        { }
        public HN_PositionNode()
        { }
        public string LatestSelectedNodeRankPath
        {
            get
            {
                return m_sLatestSelectedNodeRankPath;
            }
            set
            {
                m_sLatestSelectedNodeRankPath = value;
            }
        }
        public string LatestSelectedNodeRankBeforeCreationPath
        {
            get
            {
                return m_sLatestSelectedNodeRankBeforeCreationPath;
            }
            set
            {
                m_sLatestSelectedNodeRankBeforeCreationPath = value;
            }
        }
        public HNC.VELRANEX_pt_type TypeNodeRank
        {
            get
            {
                return m_iTypeNodeRank;
            }
            set
            {
				m_iTypeNodeRank = value;	
            }
        }
        public HNC.VELRANEX_pt_type TypeNodeRankBeforeCreation
        {
            get
            {
                return m_iTypeBeforeCreationPath;
            }
            set
            {
				m_iTypeBeforeCreationPath = value;	
            }
        }
        public HNC.E_RANK_RETRIEVE_NODE RefreshRankBefore
        {
            get
            {
                return m_bRefreshRankBefore;
            }
            set
            {
                m_bRefreshRankBefore = value;
            }
        }
		
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool b)
        {
			// The public Dispose passes true; a caller passing false takes only the unmanaged
			// branch, so managed release does not run on that path.
			if ( b )
			{ ReleaseManaged(); }
			else
			{
				ReleaseUnmanaged();
			}
        }
		
        public void Dispose ( )
        {
            Dispose ( true);
            // Suppressing finalization after the release keeps any finalizer from repeating the
            // cleanup.
            GC.SuppressFinalize ( this );
        }
    }
}
