using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using GdiDrawingControl;
using VisualDrawing;
using Rectangle = Welnevan.Math.Geometry.Rectangle;


namespace Welnevan.GridManager.Tools
{
	/// <summary>
	/// Rectangle-drag selection tool. Press arms the lasso, moving past the tolerance starts it,
	/// and the selection runs either on release or on a second click depending on
	/// DraggingSelection.
	/// </summary>
	public class LassoSelectionTool : GDISubtool
	{
		protected enum State
		{
			StandBy,
			Pressed,
			Dragging
		}
        
		/// <summary>
		/// Maximum distance in pixels between press- and release- (situated on first)screen-position.
		/// If smaller than this, no lasso is started.<br/>
		/// <b>Cannot directly access, use properties.</b>
		/// Default to 3.
		/// </summary>
		public double ActivationToleranceInPixels { get { return cfgActivationToleranceInPixels; } set { cfgActivationToleranceInPixels = value; } }

		// Configuration
		protected double cfgActivationToleranceInPixels = 3;
		protected bool cfgDraggingSelection = true;
		protected bool cfgExecPrimitiveElementSelection;
		protected bool cfgStrictSelection;
		protected VisualDrawing.Graphics.VisualPen cfgLassoPen = new VisualDrawing.Graphics.VisualPen(Vect4.Red, 1, VisualDrawing.Graphics.VisualPen.LineStyles.Solid);

		// Transient Members
		protected State mState;
		protected Vect2 mFirstPointCtrl;
		protected Pen gdiLassoPen;

		
		public LassoSelectionTool(CommandStack pCommandStack)
			: base(pCommandStack)
		{
			gdiLassoPen = Visual2GdiConverter.Convert(cfgLassoPen);
		}

		public LassoSelectionTool()
		{
			gdiLassoPen = Visual2GdiConverter.Convert(cfgLassoPen);
		}

		public override bool IsStandby
		{
			get
			{
				// Pressed still counts as standby because no lasso is shown until the mouse has
				// moved past the activation tolerance.
				return (mState == State.StandBy || mState==State.Pressed);
			}
		}

		/// <summary>
		/// In derivations this can be redifined. Tells if it makes sense to start a lasso from where
		/// the user is pressing the button right now.
		/// Calling this only returns the right value if called from one of the event handlers
		/// OnLeftButtonDown, OnMouseMove, OnLeftButtonUp. 
		/// Default behaviour is true iff no element of the drawing is selected already.
		/// </summary>
		protected virtual bool StartingLassoAllowedNow
		{
			get
			{
				// A lasso may only start when nothing is selected, so a press over an existing
				// selection is left to other handling.
				return (mDrawing.SelectedCount == 0);
			}
		}

		public override void  Reset()
		{
			base.Reset();
			mState = State.StandBy;
		}		
		
	    /// <summary>
	    /// Dragging alllows the selection rectangle to be expanded and contracted
	    /// in real time, rather then in a discrete step like in Free Selection Tool.
	    /// THIS SAYS NOTHING OF HOW THE ELEMENTS ARE SELECTED.
	    /// Getter / Setter.
	    /// Default to true.
	    /// </summary>
	    public bool DraggingSelection
		{
            get { return cfgDraggingSelection; }
			set { cfgDraggingSelection = value; }
		}

		/// <summary>
		/// If true the drawing's selection is replaced by the picked elements
		/// at the end of a selection. If not, no changes will be made
		/// regarding the selection states of the elements. Default to false.
		/// Getter only is publicly accessible.
		/// </summary>
		public bool ExecPrimitiveElementSelection
		{
			get { return cfgExecPrimitiveElementSelection; }
		}

		/// <summary>
		/// The VisualPen used to draw lasso selection feedback. color, strokewidth
		/// and lineStyle are recorded.
		/// </summary>
		public VisualDrawing.Graphics.VisualPen LassoPen
		{
			get { return cfgLassoPen; }
			set
			{
				cfgLassoPen = value;
				if(gdiLassoPen!=null) 
					gdiLassoPen.Dispose();
				gdiLassoPen = Visual2GdiConverter.Convert(cfgLassoPen);
			}
		}
		

		/// <summary>
		/// Can be altered in derivations. Defines whether a strictly enclosed-by-lasso or just intersecting-
		/// with-lasso selection approach suits the situation better. This variant is used for selection.
		/// </summary>
		public bool StrictSelection
		{
			get { return cfgStrictSelection; }
			set { cfgStrictSelection = value; }
		}

		#region ICommandStackTool Members

		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);

			switch (mState)
			{
				case State.StandBy:
					if (StartingLassoAllowedNow)
					{
						// The anchor corner is kept in control (pixel) coordinates, because the
						// tolerance and the picking rectangle are both measured in pixels.
						mFirstPointCtrl = pMousepos;
						mState = State.Pressed;
					}
					break;
				case State.Dragging:
					// In click-click mode the second press ends the lasso. In drag mode a press
					// while dragging is ignored and release does the work.
					if (!cfgDraggingSelection)
						DoSelect();
					break;
			} //switch
		}

		public override void OnMouseMove(Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
		{
			base.OnMouseMove(pMousepos, pButton);
			switch (mState)
			{
				case State.Pressed:
					// Strictly greater: with the default tolerance of 3, a move of exactly 3
					// pixels keeps the state Pressed.
					if (Vect2.Distance(mFirstPointCtrl, pMousepos) > cfgActivationToleranceInPixels)
						mState = State.Dragging;
					break;
				case State.Dragging:
					// Repaint on every move so DrawFeedback draws the rectangle at the current
					// mouse position.
					mControl.Refresh();
					break;
			}//switch
		}

		public override void OnLeftButtonUp(Vect2 pMousepos)
		{
			base.OnLeftButtonUp(pMousepos);
			switch (mState)
			{
				case State.Pressed:
					// A click without movement starts a lasso only in click-click mode, where the
					// rectangle then follows the mouse until the next press. In drag mode it is
					// dropped.
					mState = !cfgDraggingSelection ? State.Dragging : State.StandBy;
					break;
				case State.Dragging:
					if (cfgDraggingSelection)
						DoSelect(); //else: selection will be done immediately in OnLeftDown.
					break;
			}//switch
		}

		/// <summary>
		/// Performs selection and go back to standby state.
		/// </summary>
		private void DoSelect()
		{
			// The rectangle is always normalised by GetRect, so picking never sees negative sizes.
			List<Hit> selected = mControl.PickVisible(GetRect(), cfgStrictSelection);
			SelectionImpl(selected);
			// The state goes back to StandBy before the invalidate, so the repaint no longer draws
			// the lasso.
			mState = State.StandBy;
			GdiDrawingControl.Invalidate();
		}

		/// <summary>
		/// Based on mFirstPointCtrl and MouseposCtrl. Will always have positive corner lengths.
		/// </summary>
		private Rectangle GetRect()
		{
			Vect2 startPoint = mFirstPointCtrl;
			// The extent is signed here. For example, a start at (50,40) with the mouse at (20,60)
			// gives extent (-30,20), which becomes start (20,40) and size (30,20).
			Vect2 extend = MouseposCtrl - startPoint;
			if (extend.x < 0)
			{
				startPoint.x += extend.x;
				extend.x = -extend.x;
			}
			if (extend.y < 0)
			{
				startPoint.y += extend.y;
				extend.y = -extend.y;
			}

			return new Rectangle(startPoint, extend);
		}

		protected virtual void SelectionImpl(List<Hit> pHits)
		{
			// When this is off the hits are discarded, so derived tools must override this method
			// to use them.
			if (cfgExecPrimitiveElementSelection)
			{
				// Clearing first makes the hits replace the selection instead of adding to it.
				mDrawing.SelectAll(false);
				mDrawing.SelectElements(pHits, true);
			}
		}

		public override void DrawFeedback()
		{
			base.DrawFeedback();
			if (mState != State.Dragging)
				return; //!!RETURN!!
			// Assumes the device is GDI-backed. The Graphics is disposed after each draw, while
			// the pen is kept and reused.
			using (Graphics g = System.Drawing.Graphics.FromHdc(((GdiDrawingDevice)Device).Hdc))
			{
				System.Drawing.Rectangle rect = Visual2GdiConverter.Convert(GetRect());
				g.DrawRectangle(gdiLassoPen, rect);
			}//using
		}
		#endregion
	}
}
