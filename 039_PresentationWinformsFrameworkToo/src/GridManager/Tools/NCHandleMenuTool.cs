/*
 * Grid manager tool for straight grid polygon groups that gives its handle menu the drawing
 * control and exposes the outline-lock setting. It keeps its own reference to the command stack
 * and repaints after left clicks.
 */
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Tools;
using Welnevan.GridManager.Descriptors;
using RenviRen.Structure.GridManager;
using RenviRen.Structure.GridManager.GridObjects;
using VisualDrawing;

namespace Presentation.Winforms.Framework.Tools.GridManager.Tools
{
	public class NCHandleMenuTool : GridManagerTool
	{
		#region Members

		private readonly CommandStack _commandStack;

		private bool mIsActive;

		private NCHMenu mSelectedMenu;
		private readonly ILockOutlineInfoProvider mLockOutlineInfoProvider;
		#endregion

		#region Properties

		public override bool IsStandby
		{
			get { return !mIsActive; }
		}

		/// <summary>
		/// Read from the provider on every access rather than cached.
		/// </summary>
		internal bool LockOutline
		{
			get { return mLockOutlineInfoProvider.LockOutline; }
		}
		#endregion

		#region Constructors, Destructor

		public NCHandleMenuTool(RenviRenGridPolygonGroup pGpGroup, CommandStack pCommandStack, ILockOutlineInfoProvider pLockOutlineProvider)
			: base(pCommandStack, pGpGroup)
		{
			_commandStack = pCommandStack;
			mLockOutlineInfoProvider = pLockOutlineProvider;
		}

		#endregion

		#region Event Handler

		/// <summary>
		/// The constructor accepts only a RenviRenGridPolygonGroup, which is what this cast depends
		/// on.
		/// </summary>
		protected new RenviRenGridPolygonGroup GpGroup
		{
			get { return (RenviRenGridPolygonGroup) base.GpGroup; }
		}

		/// <summary>
		/// Only forwards to the base class; no key is handled here.
		/// </summary>
		public override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Every mouse move clears mIsActive, so IsStandby reports true afterwards, and deselects
		/// the stored menu if one is set.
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
		/// Repaints after the base handler so its changes are drawn.
		/// </summary>
		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);
			GdiDrawingControl.Invalidate();
		}

		#endregion
	}
}
