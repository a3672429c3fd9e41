/*
 * Connects a covering-plane selection handler to an object selection tool over the view's
 * covering-plane world, and marks picked planes with a red material. The tool creates the handler,
 * turns off lasso selection on it, and exposes the handler's selected planes and the wireframe
 * group of the first one. Key presses made while Shift is held go to debug listeners.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.VisualModeler3.Utils;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;
using System;
using Welnevan.Wireframe;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using RenviRenViewContext = RenviRen.Tools.RenviRenViewContext;

namespace Presentation.Winforms.Framework.Tools
{
    public class CoveringPlaneSelectionTool : ObjectSelectionTool
    {
        
        private static readonly IAppearanceModifier SelectionModifier = Materials.Red;

        private CoveringPlaneSelectionHandler _handler;
        private RenviRenViewContext _viewContext;

        public event Action<char> DebugKeyPressed;

        public IEnumerable<CoveringPlane> SelectedCoveringPlanes
        {
            get { return _handler.SelectedProjectElements; }
        }

        /// <summary>
        /// Null when nothing is selected, otherwise the group of the first selected plane.
        /// </summary>
        public WireframeGroup SelectedWireframeGroup { 
            get {
                if (!SelectedCoveringPlanes.Any()) return null;
                return SelectedCoveringPlanes.First().Group;
            }
        }

        public CoveringPlaneSelectionTool(RenviRenViewContext viewContext, VisualScene scene, Dictionary<WireframeGroup, WireframeSkeleton> skeletons) 
            : base(viewContext.CoveringPlaneWorld, scene, SelectionModifier, null, null)
        {
            _viewContext = viewContext;
            _handler = new CoveringPlaneSelectionHandler(viewContext, skeletons);
            _handler.LassoSelectionEnabled = false;
            SetHandlers(_handler);
        }

        /// <summary>
        /// Refills the handler's existing dictionary rather than replacing it, so the dictionary
        /// that was passed to the constructor changes as well.
        /// </summary>
        public void SetSkeletons(Dictionary<WireframeGroup, WireframeSkeleton> skeletons) {
            _handler.Skeletons.Clear();
            foreach (var keyValuePair in skeletons) {
                _handler.Skeletons.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        public void ClearSelection() {
            base.ClearSelection();
        }

        /// <summary>
        /// While Shift is held, the typed character goes to DebugKeyPressed subscribers. The method
        /// returns true whether or not anyone is subscribed.
        /// </summary>
        protected override bool OnKeyPress(KeyPressEventArgs e) {
            if (ShiftKeyPressed && DebugKeyPressed != null)
            {
                DebugKeyPressed(e.KeyChar);
            }
            return true;
        }
    }
}
