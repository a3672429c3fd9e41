/*
 * Picks the bay handle under a left click, can make it the only selected bay handle, and reports
 * it to subscribers through an event.
 */
using System;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Tools 
{
    public class BayHandleSelectionTool : GridManagerTool 
    {
        /// <summary>
        /// When false, clicks only raise the event and leave the selection unchanged.
        /// </summary>
        private readonly Boolean cfgExecuteSelection;

        public BayHandleSelectionTool(GridPolygonGroup pGpGroup) : this(pGpGroup, true) { }
        
        public BayHandleSelectionTool( GridPolygonGroup pGpGroup, Boolean pExecuteSelection) : base(pGpGroup) 
        {
            this.cfgExecuteSelection = pExecuteSelection;
        }

        public override void OnLeftButtonDown(Vect2 pMousepos) 
        {
            base.OnLeftButtonDown(pMousepos);
            var aHit = this.PickAtLastMousepos(GMEntities.BayHandle) as BayHandle;
            if (aHit != null) 
            {
                if (this.cfgExecuteSelection)
                    this.GridPolygonGroup.SelectAll(-1, GMEntities.BayHandle, false);
                if (this.cfgExecuteSelection)
                    aHit.IsSelected = true;
                // The event fires even when selection is turned off; a click that misses raises
                // nothing.
                if (this.BayHandleSelected != null)
                    this.BayHandleSelected(aHit);
            }
        }

        public delegate void BayHandleSelectedDelegate( BayHandle pSelectedHandle );
        public event BayHandleSelectedDelegate BayHandleSelected;
    }
}
