/*
 * Lasso tool for selecting entities of a grid polygon group, by default bay segments and net line
 * edges; SelectableEntities changes that set.
 */
using System.Collections.Generic;
using Welnevan.GridManager.GridObjects;
using VisualDrawing;

namespace Welnevan.GridManager.Tools
{
    public class GridPolygonLassoTool : LassoSelectionTool
    {
        protected GridPolygonGroup mGpGroup;
        protected GMEntities cfgSelectableEntities;
     
        public event GridObjectSelectorTool.SelectionChangedDelegate SelectionChanged;

        public GridPolygonLassoTool(GridPolygonGroup pGpGroup)
        {
            mGpGroup = pGpGroup;
            cfgSelectableEntities = GMEntities.BaySegment | GMEntities.NetLineEdge;
        }

        public GMEntities SelectableEntities 
        {
            get 
            {
                return cfgSelectableEntities;
            }
            set 
            {
                cfgSelectableEntities = value;
            } 
        }

        /// <summary>
        /// While a selection is being dragged, the lasso may always start; otherwise it may start
        /// only when none of the selectable entities is selected yet.
        /// </summary>
        protected override bool StartingLassoAllowedNow
        {
            get
            {
                if (cfgDraggingSelection)
                    return true;
                else
                    return !mGpGroup.HasSelected(cfgSelectableEntities, -1);
            }
        }

        protected override void SelectionImpl(List<Hit> pHits)
        {
            // Calls SelectAll with false over the selectable entities before the hits are
            // processed.
            mGpGroup.SelectAll(-1, cfgSelectableEntities, false);

            throw new System.NotImplementedException("Code based on old tightly coupled drawing. Need to reimplement based on views!");
        }
    }
}
