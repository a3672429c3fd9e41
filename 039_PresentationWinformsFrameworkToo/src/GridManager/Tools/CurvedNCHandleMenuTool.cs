/*
 * Grid manager tool for curved grid polygon groups that exposes the outline-lock setting read by
 * the curved handle menu's insert action, refreshes drawing elements on the U key and repaints
 * after left clicks.
 */
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Structure.GridManager;
using RenviRen.Structure.GridManager.GridObjects;
using VisualDrawing;

namespace Presentation.Winforms.Framework.Tools.GridManager.Tools
{
	public class CurvedNCHandleMenuTool : AnglePickerDialogCapableTool
	{
		private readonly ILockOutlineInfoProvider mLockOutlineInfoProvider;

		#region Members

		private bool mIsActive;
		private NCHMenu mSelectedMenu;
		
		#endregion

		#region Properties

		public override bool IsStandby
		{
			get { return !mIsActive; }
		}

		/// <summary>
		/// Read from the provider on every access, so the insert action sees the current lock
		/// state.
		/// </summary>
		internal bool LockOutline
		{
			get { return mLockOutlineInfoProvider.LockOutline; }
		}
		#endregion

		#region Constructors, Destructor

		public CurvedNCHandleMenuTool(RenviRenCurvedGpGroup pGpGroup, CommandStack pCommandStack,
			ILockOutlineInfoProvider pLockOutlineProvider)
			: base(pGpGroup, pCommandStack)
		{
			mLockOutlineInfoProvider = pLockOutlineProvider;
		}

		#endregion

		#region Event Handler

		protected new RenviRenGridPolygonGroup GpGroup
		{
			get { return base.GpGroup; }
		}

		public override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.KeyCode == Keys.U)
			{
				// The bitwise complement of the mask updates every entity flag except the three
				// outline kinds.
				GpGroup.UpdateDrawingElements(~(GMEntities.gOutlines | GMEntities.geOutlines |
				                              GMEntities.gMainBodyOutline));
			}
		}

		/// <summary>
		/// Each mouse move marks the tool as not active, which makes IsStandby true, and deselects
		/// any stored menu.
		/// </summary>
		public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
		{
			base.OnMouseMove(pMousepos, pButton);

			mIsActive = false;
			var lastSelected = mSelectedMenu;
			if (mSelectedMenu != null)
			{
				mSelectedMenu.IsSelected = false;
			}
			if (lastSelected != mSelectedMenu)
			{
				GdiDrawingControl.Invalidate();
			}
		}

		/// <summary>
		/// Repaints after the base handler so any change it made becomes visible.
		/// </summary>
		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);
			GdiDrawingControl.Invalidate();
		}

		#endregion
	}
}
