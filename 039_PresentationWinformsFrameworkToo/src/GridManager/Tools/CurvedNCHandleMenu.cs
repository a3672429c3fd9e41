/*
 * Context menu for a curved net component handle with five actions: change position, insert a row
 * or column, delete, change angle and select segments. Insert and change angle are enabled only
 * when the handle reports IsComplete, and the insert label depends on the handle's orientation.
 * Each click handler does its work through the shared command stack or a dialog placed by the
 * owning tool, then sets mClickedMenuItem. Dispose reads that flag to decide whether the handle
 * and its menu marker must be deselected and the drawing repainted.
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
	internal class CurvedNCHandleMenu : ContextMenu
	{
		#region Members

		RenviRenCurvedNetComponentHandle mHandle;
		CommandStack mCommandStack;
		CurvedNCHandleMenuTool mTool;

		/// <summary>
		/// Set by every click handler, even when a dialog is cancelled, so Dispose leaves the
		/// selection alone once any item was chosen.
		/// </summary>
		bool mClickedMenuItem;

		/// <summary>
		/// Limits handed to the bay size dialogs when inserting with a locked outline.
		/// </summary>
		private const double MinThickness = 100d;
		private const double MaxThickness = 10000d;
		#endregion

		public CurvedNCHandleMenu(RenviRenCurvedNetComponentHandle pHandle, CommandStack pCommandStack,
			CurvedNCHandleMenuTool pTool)
		{
			mHandle = pHandle;
			mCommandStack = pCommandStack;
			mTool = pTool;

			var cmdChangePosition = new MenuItem(FrameworkLocalization.Instance["GM_nchCtxMenuChangePosition"]);
			var cmdInsert = new MenuItem(pHandle.Orientation == Welnevan.Math.Geometry.Orientation.horizontal
				                             ? FrameworkLocalization.Instance["GM_nchCtxMenuInsertRow"]
				                             : FrameworkLocalization.Instance["GM_nchCtxMenuInsertColumn"])
			                     {Enabled = pHandle.IsComplete};

			var cmdDelete = new MenuItem(FrameworkLocalization.Instance["GM_nchCtxMenuDelete"]);

			var cmdChangeAngle = new MenuItem(FrameworkLocalization.Instance["GM_nchCtxMenuChangeAngle"])
			                     {Enabled = pHandle.IsComplete};

			var cmdSelectSegments =
				new MenuItem(FrameworkLocalization.Instance["GM_nchCtxMenuSelectSegments"]);

			MenuItems.AddRange(new[] {cmdChangePosition, cmdInsert, cmdDelete, cmdChangeAngle, cmdSelectSegments});

			cmdChangePosition.Click += changePosition_Click;
			cmdInsert.Click += insert_Click;
			cmdDelete.Click += delete_Click;
			cmdChangeAngle.Click += changeAngle_Click;
			cmdSelectSegments.Click += selectSegments_Click;
		}

		#region Private Implementation

		#region Disposing
		/// <summary>
		/// Only when the menu closes with no item clicked are the handle and its menu marker
		/// deselected and the view repainted; base disposal runs first.
		/// </summary>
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
		/// Selects the parallel straight segments of every net component attached to the handle,
		/// then clears only the menu marker, leaving the handle selected.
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

		#region  private void changeAngle_Click(object sender, EventArgs e)

		/// <summary>
		/// Passes the handle's angle picker to the tool's PopupAnglePickerDialog; no command is
		/// executed here.
		/// </summary>
		private void changeAngle_Click(object sender, EventArgs e)
		{
			mTool.PopupAnglePickerDialog(mHandle.AnglePicker);

			mClickedMenuItem = true;
		}

		#endregion

		#region  private void delete_Click(object sender, EventArgs e)

		private void delete_Click(object sender, EventArgs e)
		{
			// Builds the delete command from the handle's orientation and position and runs it on
			// the shared command stack before repainting.
			var cmd = new GDeleteSegmentsForNCHCommand(GpGroup, mHandle.Orientation, mHandle.Position, -1);
			mCommandStack.Execute(cmd);
			mTool.GdiDrawingControl.Invalidate();

			mClickedMenuItem = true;
		}

		#endregion

		#region  private void insert_Click(object sender, EventArgs e)
		private void insert_Click(object sender, EventArgs e)
		{
			// The initial thickness shown in either dialog is the bay size of the first bay handle
			// next to this handle.
			var thickness = mHandle.OwnerGroup.BayHandlesNextTo(mHandle)[0].BaySize;

			// With the outline unlocked only a thickness is asked for, the new bay always uses
			// e_Bottom_Right, and the allowed range is the one set inside InsertBayDialog.
			if (!mTool.LockOutline)
			{
				var dlgNoLock = new InsertBayDialog(mTool.GdiDrawingControl.LastMouseposCtrl,
					mTool.ControlsScreenLocation, mTool.ControlsSize, thickness);

				if (dlgNoLock.ShowDialog() == DialogResult.OK)
				{
					// Insert a new bay on one or both sides of the line handle.
					var cmdUnlocked = new GInsertBayUnlockedCommand(GpGroup, mHandle.Position, mHandle.Orientation,
						BayExtensionMode.e_Bottom_Right, dlgNoLock.Thickness);
					mCommandStack.Execute(cmdUnlocked);
					
				}
			}
			else
			{
				HChangeBaySizeDialog dlg;
				// With the outline locked, a horizontal handle gets the vertical bay size dialog
				// and other orientations the horizontal one; both start at e_Top_Left with filter
				// e_Top_Bottom and the 100 to 10000 limits.
				if (mHandle.Orientation == Welnevan.Math.Geometry.Orientation.horizontal)
				{
					dlg = new VChangeBaySizeDialog(mTool.GdiDrawingControl.LastMouseposCtrl,
						mTool.ControlsScreenLocation, mTool.ControlsSize, BayExtensionMode.e_Top_Left,
						BayExtensionModeFilter.e_Top_Bottom, thickness, MinThickness, MaxThickness);
				}
				else
				{
					dlg = new HChangeBaySizeDialog(mTool.GdiDrawingControl.LastMouseposCtrl,
						mTool.ControlsScreenLocation, mTool.ControlsSize, BayExtensionMode.e_Top_Left,
						BayExtensionModeFilter.e_Top_Bottom, thickness, MinThickness, MaxThickness);
				}
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The extension mode is the one chosen in the dialog, not necessarily the
					// initial e_Top_Left.
					var exmode = dlg.BayExtensionMode;

					var cmdLocked = new GInsertBayLockedCommand(GpGroup, mHandle.Orientation, mHandle.Position,
						exmode, dlg.Thickness);
					mCommandStack.Execute(cmdLocked);

				}
			}

			mClickedMenuItem = true;
		}
		#endregion

		#region private void changePosition_Click(object sender, EventArgs e)
		private void changePosition_Click(object sender, EventArgs e)
		{
			GNcMovementDescriptor moveDescriptor = GMToolUtils.PopupNchMovementDialogAndCreateDesciptor(GpGroup,
				mHandle, CreateDialog);
			// A null descriptor from the movement helper means nothing is executed or repainted.
			if (moveDescriptor != null)
			{
				var cmd = new GMoveNetComponentCommand(moveDescriptor);
				mCommandStack.Execute(cmd);
				mTool.GdiDrawingControl.Invalidate();
			}

			mClickedMenuItem = true;
		}

		/// <summary>
		/// Factory handed to GMToolUtils: horizontal yields HSumHolderDialog, any other orientation
		/// VSumHolderDialog, both placed from the last mouse position and the control's screen
		/// location and size.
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
