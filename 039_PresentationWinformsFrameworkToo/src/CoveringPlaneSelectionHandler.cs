/*
 * Limits which covering planes a user may pick so that a multi-selection stays within one
 * wireframe skeleton and forms a connected patch of skeleton faces. CanSelect accepts or rejects
 * each pick. ModifySelection replaces the whole selection when a pick lands in another skeleton.
 * SelectionChanged records the skeleton of the current selection for the next check. The skeleton
 * map is held by reference, so changes made to it elsewhere apply to later lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.VisualModeler3.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using RenviRenViewContext = RenviRen.Tools.RenviRenViewContext;

namespace Presentation.Winforms.Framework.Tools
{
    public class CoveringPlaneSelectionHandler : ProjectElementSelectionHandler<CoveringPlane>
    {
        public Dictionary<WireframeGroup, WireframeSkeleton> Skeletons { get; private set; }

        private WireframeSkeleton _currentWireframeSkeleton;

        public CoveringPlaneSelectionHandler(RenviRenViewContext viewContext, Dictionary<WireframeGroup, WireframeSkeleton> skeletons) : base(viewContext) {
            Skeletons = skeletons;
        }

        /// <summary>
        /// Planes that lie on the ground are never selectable, while a single pick of any other
        /// plane is.
        /// </summary>
        protected override bool CanSelect(CoveringPlane projectElement, bool multiselection) {
            if (projectElement.LiesOnGround) return false;
            if (!multiselection) return true;

            WireframeSkeleton ws;
            Skeletons.TryGetValue(projectElement.Group, out ws);
            // A plane from a different skeleton is accepted here, and ModifySelection then drops
            // the old selection in its favour.
            if (_currentWireframeSkeleton != null && _currentWireframeSkeleton != ws) {
                return true;
            }

            if (SelectionCount == 0) return true;

            // Adding a plane needs a neighbouring face that is already selected. Removing one
            // needs the rest to stay connected.
            if (!SelectedProjectElements.Contains(projectElement)) {
                return ws.GetSkeletonFace(projectElement).NeighbourFaces.Any(f => SelectedProjectElements.Contains(f.CoveringPlane));
            }
            else {
                return IsNotCut(projectElement, ws);
            }
        }

        protected override IEnumerable<CoveringPlane> ModifySelection(CoveringPlane selectedElement, out bool clearPreviousSelection) {
            WireframeSkeleton ws;
            Skeletons.TryGetValue(selectedElement.Group, out ws);
            if (ws != _currentWireframeSkeleton) {
                clearPreviousSelection = true;
                return Enumerable.Repeat(selectedElement, 1);
            }
            else {
                return base.ModifySelection(selectedElement, out clearPreviousSelection);
            }
        }

        /// <summary>
        /// The first selected plane's skeleton becomes current. An empty selection resets it to
        /// null, so the next pick starts a new selection.
        /// </summary>
        protected override void SelectionChanged() {
            if (SelectionCount == 0) {
                _currentWireframeSkeleton = null;
            }
            else {
                var firstCP = SelectedProjectElements.First();
                WireframeSkeleton ws;
                Skeletons.TryGetValue(firstCP.Group, out ws);
                _currentWireframeSkeleton = ws;
            }
        }

        public override void RecreateSelectionVisuals() {
        }

        /// <summary>
        /// Returns whether the selected faces, minus this plane's face, still form a connected set
        /// in the skeleton. This keeps a deselection from splitting the selection in two.
        /// </summary>
        private bool IsNotCut(CoveringPlane coveringPlane, WireframeSkeleton ws)
        {
            var skeletonFace = ws.GetSkeletonFace(coveringPlane);
            var hashSet = new HashSet<SkeletonFace>(SelectedProjectElements.Select(cp => ws.GetSkeletonFace(cp)));

            hashSet.Remove(skeletonFace);

            return ws.IsConnected(hashSet);
        }
    }
}
