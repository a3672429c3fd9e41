/*
 * Wraps the base selection tool around the covering-plane world. It uses the handler for the
 * selection rules, red highlighting for selected objects and Shift-modified key presses as a debug
 * hook.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Wireframe;

namespace RenviRen.Tools
{
	public class CoveringPlaneSelectionTool : Welnevan.VisualModeler3.Utils.ObjectSelectionTool
	{
		private CoveringPlaneSelectionHandler _handler;

		private RenviRenViewContext _viewContext;
		
		private static readonly IAppearanceModifier SelectionModifier = Materials.Red;

		public event Action<char> DebugKeyPressed;

		public IEnumerable<CoveringPlane> SelectedCoveringPlanes { get { return _handler.SelectedProjectElements; } }

		public WireframeGroup SelectedWireframeGroup
		{
			get
			{
				// Null when nothing is selected; otherwise the group of the first selected plane.
				return SelectedCoveringPlanes.Any() ? SelectedCoveringPlanes.First().Group : null;
			}
		}

		public CoveringPlaneSelectionTool (RenviRenViewContext viewContext, VisualScene scene, Dictionary<WireframeGroup, GridManager.CPMultiselection.WireframeSkeleton> skeletons)
			: base (viewContext.CoveringPlaneWorld, scene, SelectionModifier)
		{
			_viewContext = viewContext;
			_handler = new CoveringPlaneSelectionHandler (viewContext, skeletons);
			// Lasso selection is turned off, so planes are added through the handler's click rules
			// in CanSelect.
			_handler.LassoSelectionEnabled = false;
			SetHandlers (_handler);
		}
		public void SetSkeletons(Dictionary<WireframeGroup, GridManager.CPMultiselection.WireframeSkeleton> skeletons)
		{
			// Refills the handler's dictionary in place rather than replacing it, so any other
			// holder of that same dictionary sees the new entries.
			_handler.Skeletons.Clear ();
			foreach (var kvp in skeletons)
				_handler.Skeletons.Add (kvp.Key, kvp.Value);
		}

		public void ClearSelection()
		{
			base.ClearSelection ();
		}

		protected override bool OnKeyPress(KeyPressEventArgs e)
		{
			// Every key press returns true. The typed character reaches DebugKeyPressed only while
			// Shift is held and a subscriber exists.
			if (ShiftKeyPressed && DebugKeyPressed != null) {
				DebugKeyPressed.Invoke (e.KeyChar);
			}

			return true;
		}
	}
}
