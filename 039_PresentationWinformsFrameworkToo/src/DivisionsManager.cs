using Welnevan.Commands;
using Welnevan.ParametricBlocks;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

using Presentation.Winforms.Framework.Tools.GridManager;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;

using RenviRen.Structure;
using RenviRen.Structure.GridManager;

using System;
using System.Collections.Generic;
using System.Linq;
using RenviRenViewContext = RenviRen.Tools.RenviRenViewContext;

namespace Presentation.Winforms.Framework.Tools
{
	/// <summary>
	/// Holds the view, structure and command stack for editing divisions, along with a skeleton
	/// cache per wireframe group that the selection tool shares.
	/// </summary>
	public class DivisionsManager : IDisposable
	{
		public CoveringPlaneSelectionTool CoveringPlaneSelectionTool;

		/// <summary>
		/// The 3D view context
		/// </summary>
		public RenviRenViewContext ViewContext { get; }

		/// <summary>
		/// The structure which is being modified.
		/// </summary>
		public Structure Structure { get; }

		/// <summary>
		/// The visual scene displaying the structure.
		/// </summary>
		public VisualScene Scene { get; }

		/// <summary>
		/// The command stack on which changes to <see cref="Structure"/> are executed.
		/// </summary>
		public CommandStack CommandStack { get; }

		/// <summary>
		/// Mapping of wireframe groups (such as the combined toplevel and individual blocks of a structure) to
		/// their corresponding wireframe skeleton.
		/// </summary>
		public Dictionary<WireframeGroup, WireframeSkeleton> Skeletons { get; }

		/// <summary>
		/// Creates a divisions manager.
		/// </summary>
		/// <param name="viewContext">The 3D view context, used to convert mouse positions to world space</param>
		/// <param name="structure">The structure which is being modified.</param>
		/// <param name="scene">The visual scene displaying the structure.</param>
		/// <param name="cmdStack">The command stack on which changes to <paramref name="structure"/> are executed.</param>
		public DivisionsManager(RenviRenViewContext viewContext, Structure structure, VisualScene scene, CommandStack cmdStack)
		{
			ViewContext = viewContext;
			Structure = structure;
			Scene = scene;
			CommandStack = cmdStack;
			Skeletons = new Dictionary<WireframeGroup, WireframeSkeleton>();

			// The tool gets the same dictionary instance, so skeletons refreshed here are what it
			// sees.
			CoveringPlaneSelectionTool = new CoveringPlaneSelectionTool(ViewContext, Scene, Skeletons);
		}

		public void UpdateWireframeSkeleton(WireframeGroup group)
		{
			Skeletons[group] = new WireframeSkeleton(group);
		}

		/// <summary>
		/// Rebuilds skeletons for every chain, every sub-group and the combined group. Call it
		/// after geometry changes, since cached skeletons go stale.
		/// </summary>
		public void UpdateAllWireframeSkeletons()
		{
			foreach (BuildingBlockChain chain in Structure.Blocks.Chains)
				UpdateWireframeSkeleton(chain.WireframeObject);

			foreach (WireframeGroup subWfGroup in Structure.Wireframe.CGGroup.SubGroups)
				UpdateWireframeSkeleton(subWfGroup);

			UpdateWireframeSkeleton(Structure.Wireframe.CGGroup);
		}

		public void PopupComplexDefinitionWindow()
		{
			if (!CoveringPlaneSelectionTool.SelectedCoveringPlanes.Any())
				return;

			// Throws if no skeleton has been built for the selected group yet.
			Unfolding unfoldingGroup = new Unfolding(Skeletons[CoveringPlaneSelectionTool.SelectedWireframeGroup], CoveringPlaneSelectionTool.SelectedCoveringPlanes, 0);
			IGridManagerDialog gmDialog = new GridManagerDialog();
			gmDialog.InitCPEditingGridPolygonGroup(unfoldingGroup, null);

			if (gmDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Copied before clearing, since SelectedCoveringPlanes reads the live selection.
				var selectedPlanes = CoveringPlaneSelectionTool.SelectedCoveringPlanes.ToList();
				CoveringPlaneSelectionTool.ClearSelection();

				foreach (var cp in selectedPlanes)
					cp.Data[CoveringPlaneFlags.ManuallyModified] = true;

				var gpGrp = (CPEditingGridPolygonGroup)gmDialog.GridPolygonGroup;
				var cmd = new ApplyGridManagerChangesToWireframeCommand(new[] { gpGrp });
				// CopyToNew makes the divided planes keep the resources of the planes they
				// replace.
				cmd.ResourcePreservationMode = ResourcePreservationMode.CopyToNew;
				CommandStack.Execute(cmd);

				// Views are refreshed before the scene commits so the new divisions show up.
				Structure.UpdateViews();

				Scene.CommitChanges();
			}
		}

		public void Dispose()
		{
			
		}
    }
}
