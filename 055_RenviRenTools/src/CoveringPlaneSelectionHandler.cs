/*
 * Restricts clicks on covering planes so that a multiselection stays within one wireframe skeleton
 * and forms a connected patch of neighbouring faces. CanSelect filters each click, and
 * ModifySelection replaces the selection when the click lands on another skeleton.
 * SelectionChanged records the skeleton of the first selected plane, which the other two methods
 * compare against. The skeleton lookup dictionary is shared with the owner, so entries added or
 * replaced there are seen here without a reset.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Wireframe;

namespace RenviRen.Tools
{
    public class CoveringPlaneSelectionHandler : ProjectElementSelectionHandler<CoveringPlane>
    {
        public Dictionary<WireframeGroup, GridManager.CPMultiselection.WireframeSkeleton> Skeletons { get; private set; }

        /// <summary>
        /// Skeleton of the first selected plane; null while nothing is selected or when that
        /// plane's group has no entry in Skeletons.
        /// </summary>
        private GridManager.CPMultiselection.WireframeSkeleton _currentWireframeSkeleton;

        public CoveringPlaneSelectionHandler(RenviRenViewContext viewContext, Dictionary<WireframeGroup, GridManager.CPMultiselection.WireframeSkeleton> skeletons)
            : base(viewContext)
        { Skeletons = skeletons; }

        protected override bool CanSelect(CoveringPlane projectElement, bool multiselection)
        {
            // Ground planes are never selectable, not even in single selection.
            if (projectElement.LiesOnGround) return false;

            if (!multiselection)
                return true;

            GridManager.CPMultiselection.WireframeSkeleton skeleton;
            Skeletons.TryGetValue(projectElement.Group, out skeleton);

            // A click on another skeleton is accepted here so that ModifySelection can start a
            // fresh selection with that plane.
            if (_currentWireframeSkeleton != null && _currentWireframeSkeleton != skeleton)
                return true;

            // An empty selection accepts any plane. Deselecting a plane is allowed only if the
            // rest stays connected, and adding a plane needs a neighbour that is already selected.
            return (SelectionCount == 0) ||
                   (SelectedProjectElements.Contains(projectElement) ?
                        IsNotCut(projectElement, skeleton) :
                        skeleton.GetSkeletonFace(projectElement).NeighbourFaces.Any(f => SelectedProjectElements.Contains(f.CoveringPlane)));
        }

        protected override IEnumerable<CoveringPlane> ModifySelection(CoveringPlane selectedElement, out bool clearPreviousSelection)
        {
            GridManager.CPMultiselection.WireframeSkeleton clickedSkeleton;
            Skeletons.TryGetValue(selectedElement.Group, out clickedSkeleton);

            if (clickedSkeleton != _currentWireframeSkeleton)
            {
                clearPreviousSelection = true;
                return Enumerable.Repeat(selectedElement, 1);
            }
            return base.ModifySelection(selectedElement, out clearPreviousSelection);
        }

        protected override void SelectionChanged()
        {
            if (SelectionCount == 0)
            {
                _currentWireframeSkeleton = null;
            }
            else
            {
                var firstCP = SelectedProjectElements.First();
                Skeletons.TryGetValue(firstCP.Group, out _currentWireframeSkeleton);
            }
        }

        public override void RecreateSelectionVisuals()
        {
            // Do not draw any selection visuals
        }

        /// <summary>
        /// Example: with A, B and C selected in a row, removing B leaves {A, C} unconnected and
        /// gives false, while removing A leaves {B, C} and gives true.
        /// </summary>
        private bool IsNotCut(CoveringPlane coveringPlane, GridManager.CPMultiselection.WireframeSkeleton ws)
        {
            // we remove this covering plane as if it wasn't selected and see if the whole complex is still connected
            var toBeRemoved = ws.GetSkeletonFace(coveringPlane);
            var hs = new HashSet<GridManager.CPMultiselection.SkeletonFace>(SelectedProjectElements.Select(cp => ws.GetSkeletonFace(cp)));
            hs.Remove(toBeRemoved);
            return ws.IsConnected(hs);
        }
    }
}
