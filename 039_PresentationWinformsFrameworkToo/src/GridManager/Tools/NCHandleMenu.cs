/*
 * Context menu for a straight net component handle with three actions: change position, delete and
 * select segments. Each click handler sets mClickedMenuItem after doing its work. Dispose uses
 * that flag to deselect the handle and its menu marker and repaint, but only when the menu closed
 * with no item chosen. Deletion and movement run as commands on the command stack passed in, while
 * the tool supplies the drawing control and the screen placement for dialogs.
 */
using System;
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.Tools;
using Welnevan.GridManager.Tools.Dialogs;
using RenviRen.Common;
using RenviRen.Structure.GridManager.GridObjects;

namespace Presentation.Winforms.Framework.Tools.GridManager.Tools
{
	class NCHandleMenu : ContextMenu
	{
		private readonly RenviRenNetComponentHandle mHandle;
		private readonly CommandStack mCommandStack;
		private readonly NCHandleMenuTool mTool;

		/// <summary>
		/// Stays false until an item is clicked; Dispose reads it after base disposal.
		/// </summary>
		private bool mClickedMenuItem;

		private const double MinThickness = 100d;
		private const double MaxThickness = 10000d;

		public NCHandleMenu(RenviRenNetComponentHandle pHandle, CommandStack pCommandStack, NCHandleMenuTool pTool)
		{
			mHandle = pHandle;
			mCommandStack = pCommandStack;
			mTool = pTool;

			var cmdChangePosition = new MenuItem(FrameworkLocalization.Instance["GM_nchCtxMenuChangePosition"]);
			var cmdDelete = new MenuItem(FrameworkLocalization.Instance["GM_nchCtxMenuDelete"]);
			var cmdSelectSegments =
				new MenuItem(FrameworkLocalization.Instance["GM_nchCtxMenuSelectSegments"]);

			MenuItems.AddRange(new[] {cmdChangePosition, cmdDelete, cmdSelectSegments});

			cmdChangePosition.Click += changePosition_Click;
			cmdDelete.Click += delete_Click;
			cmdSelectSegments.Click += selectSegments_Click;
		}

		#region Private Implementation

		#region Disposing
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (!mClickedMenuItem)
			{
				mHandle.IsSelected = false;
				mHandle.Menu.IsSelected = false;
				mTool.GdiDrawingControl.Invalidate();
			}
		}
		#endregion

		#region Gm
		private GridPolygonGroup GpGroup
		{
			get { return mHandle.OwnerGroup; }
		}

		#endregion

		#region Event Handlers

		#region  private void selectSegments_Click(object sender, EventArgs e)

		/// <summary>
		/// Selects the parallel straight segments of all attached net components and clears only
		/// the menu marker, so the handle stays selected.
		/// </summary>
		private void selectSegments_Click(object sender, EventArgs e)
		{
			foreach (var nc in mHandle.AttachedNetComponents)
			{
				foreach (var ss in nc.ParallelStraightSegments)
				{
					ss.IsSelected = true;
				}
			}
			mTool.GdiDrawingControl.Invalidate();

			mClickedMenuItem = true;

            mHandle.Menu.IsSelected = false;
		}

		#endregion

		#region  private void delete_Click(object sender, EventArgs e)

		/// <summary>
		/// Runs the delete command for the handle's orientation and position on the command stack,
		/// then repaints.
		/// </summary>
		private void delete_Click(object sender, EventArgs e)
		{
			var cmd = new GDeleteSegmentsForNCHCommand(GpGroup, mHandle.Orientation, mHandle.Position, -1);
			mCommandStack.Execute(cmd);
			mTool.GdiDrawingControl.Invalidate();

			mClickedMenuItem = true;
		}

		#endregion

		#region private void changePosition_Click(object sender, EventArgs e)
		private void changePosition_Click(object sender, EventArgs e)
		{
			// The helper shows the dialog made by CreateDialog; a null descriptor leads to no
			// command and no repaint, though the click flag is still set.
			GNcMovementDescriptor moveDescriptor = GMToolUtils.PopupNchMovementDialogAndCreateDesciptor(GpGroup, mHandle, CreateDialog);
			if (moveDescriptor != null)
			{
				var cmd = new GMoveNetComponentCommand(moveDescriptor);
				mCommandStack.Execute(cmd);
				mTool.GdiDrawingControl.Invalidate();
			}

			mClickedMenuItem = true;
		}

		/// <summary>
		/// Horizontal orientation yields HSumHolderDialog, any other VSumHolderDialog, both placed
		/// from the tool's last mouse position and control bounds.
		/// </summary>
		private ISumHolderDialog CreateDialog(double topd, double bottomd, Welnevan.Math.Geometry.Orientation orientation)
		{
			if (orientation == Welnevan.Math.Geometry.Orientation.horizontal)
			{
				return new HSumHolderDialog(mTool.GdiDrawingControl.LastMouseposCtrl, mTool.ControlsScreenLocation,
					mTool.ControlsSize, topd, bottomd);
			}
			else
			{
				return new VSumHolderDialog(mTool.GdiDrawingControl.LastMouseposCtrl, mTool.ControlsScreenLocation,
					mTool.ControlsSize, topd, bottomd);
			}
		}
		#endregion


		#endregion

		#endregion
	}
}
