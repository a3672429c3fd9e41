/*
 * Owns the per-group wireframe skeletons and the covering-plane selection tool, and opens the grid
 * manager dialog for the selected planes. The skeleton dictionary created here is the same
 * instance the tool hands to its selection handler, so UpdateWireframeSkeleton and
 * UpdateAllWireframeSkeletons change what the selection rules see. When the dialog is accepted,
 * the edited grid is applied to the wireframe through the command stack, and the views and scene
 * are refreshed.
 */
using RenviRen.Structure;
using Welnevan.Wireframe;
using Welnevan.Commands;
using System.Windows.Forms;
using Welnevan.VisualModeler3.SceneGraph;
using System.Linq;
using System.Collections.Generic;

namespace RenviRen.Tools
{
	public class DivisionsManager : System.IDisposable
	{
		public RenviRenViewContext ViewContext { get; }
		public RenviRen.Structure.Structure Structure { get; }
		public VisualScene Scene { get; }
		public CommandStack CommandStack { get; }
		public CoveringPlaneSelectionTool CoveringPlaneSelectionTool;

		public Dictionary<WireframeGroup, GridManager.CPMultiselection.WireframeSkeleton> Skeletons { get; }

		public DivisionsManager(RenviRenViewContext viewContext, RenviRen.Structure.Structure structure, VisualScene scene, CommandStack cmdStack)
		{
			this.ViewContext = viewContext;
			this.Structure = structure;
			this.Scene = scene;
			this.CommandStack = cmdStack;
			this.Skeletons = new Dictionary<WireframeGroup, GridManager.CPMultiselection.WireframeSkeleton>();
			this.CoveringPlaneSelectionTool = new CoveringPlaneSelectionTool(ViewContext, Scene, Skeletons);
		}

		public void UpdateWireframeSkeleton(WireframeGroup group)
		{
			// Builds a new skeleton from the group's current state, adding its entry or
			// overwriting the old one.
			Skeletons[group] = new GridManager.CPMultiselection.WireframeSkeleton(group);
		}

		public void UpdateAllWireframeSkeletons()
		{
			// Each chain, each subgroup of CGGroup, and CGGroup itself get their own skeleton.
			foreach (var c in Structure.Blocks.Chains)
				UpdateWireframeSkeleton(c.WireframeObject);
			foreach (var ssg in ((Welnevan.ParametricBlocks.BuildingBlockWireframeModel)Structure.Wireframe).CGGroup.SubGroups)
				UpdateWireframeSkeleton(ssg);
			UpdateWireframeSkeleton(((Welnevan.ParametricBlocks.BuildingBlockWireframeModel)Structure.Wireframe).CGGroup);
		}

		public void PopupComplexDefinitionWindow()
		{
			if (!CoveringPlaneSelectionTool.SelectedCoveringPlanes.Any())
				return;

			// The indexer throws if the selected group has no skeleton, so skeletons must be built
			// before the dialog opens.
			var ccgm = new GridManager.CPMultiselection.Unfolding(Skeletons[CoveringPlaneSelectionTool.SelectedWireframeGroup], CoveringPlaneSelectionTool.SelectedCoveringPlanes, 0);

			IGridManagerDialog dlg = new GridManagerDialog();
			dlg.InitCPEditingGridPolygonGroup(ccgm);

			if (dlg.ShowDialog() == DialogResult.OK) {
				// Copied to a list before ClearSelection, so the planes to flag are still known
				// after the selection is emptied.
				var selectedPlanes = CoveringPlaneSelectionTool.SelectedCoveringPlanes.ToList();
				CoveringPlaneSelectionTool.ClearSelection ();
				foreach (var cp in selectedPlanes)
					cp.Data[GridManager.CoveringPlaneFlags.ManuallyModified] = true;
					
				var p = ((GridManager.CPEditingGridPolygonGroup)dlg.GridPolygonGroup);
				var cmd = new GridManager.ApplyGridManagerChangesToWireframeCommand(new[] { p });
				cmd.ResourcePreservationMode = RenviRen.Structure.GridManager.ResourcePreservationMode.PreservePreviousResources;
				CommandStack.Execute (cmd);

				Structure.UpdateViews ();
				Scene.CommitChanges ();
			}
		}

		public void Dispose()
		{
		}
	}
}
