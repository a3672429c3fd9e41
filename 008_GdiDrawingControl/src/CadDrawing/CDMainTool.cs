/*
 * Routes mouse and keyboard input for a CAD-style drawing control, either into its own selection
 * handling or into one of the sub tools it builds in its constructor. A left press in State.None
 * goes to a handler chosen by UserSelection, the Shift key and what lies under the cursor. Over
 * empty space a press can become a rectangular lasso, which the next left press closes by toggling
 * the elements inside it. Clicks on selected elements, and right clicks on fills, set up edit sub
 * tools and report them through the SetAvailableTools callback. SetSubTool makes one sub tool
 * ActiveTool, and Activate hands control back to this tool. Graphics resources are created lazily,
 * and deletion and paste go through commands passed to the application executor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Commands;
using VisualDrawing.Graphics;

using GdiDrawingControl.CadDrawing.Commands;


namespace GdiDrawingControl.CadDrawing
{
	/// <summary>
	/// Only one instance is installed on a control at a time through SetOneTool. Sub tools receive
	/// this instance when activated, and they return control by calling Activate.
	/// </summary>
	public class CDMainTool : GdiDrawingTool
	{
		/// <summary>
		/// Called from Activate to clear the tool list last offered through SetAvailableTools.
		/// </summary>
		public delegate void ClearAvailableTools();
		/// <summary>
		/// Consulted first on every right button down; when it returns true, this tool does nothing
		/// more with that click.
		/// </summary>
		public delegate bool HandleRightClick(Vect2 pMousepos);
		/// <summary>
		/// Receives the element-specific edit tools, the translate/rotate/mirror list, and the tool
		/// to preselect.
		/// </summary>
		public delegate void SetAvailableTools(List<CadDrawingTool> elementTools, List<CadDrawingTool> transformationTools, CadDrawingTool defaultTool);
		/// <summary>
		/// Raised from Activate with the Type of the sub tool that was active, just before
		/// ActiveTool is cleared.
		/// </summary>
		public delegate void CDToolFinishedHandler(CDTools tool);
		// notifies that a sub tool of this main tool has finished its job

		public event CDToolFinishedHandler SubToolFinished;

		/// <summary>
		/// Backing fields for the lazily built resources below; each stays null until its property
		/// is first read or set.
		/// </summary>
		VisualGraphicsResource _lineRsc;
		VisualGraphicsResource _polylineRsc;
		VisualGraphicsResource _polygonRsc;
		VisualGraphicsResource _feedbackLightRsc;
		VisualGraphicsResource _feedbackStrongRsc;
		VisualGraphicsResource _feedbackDottedRsc;

		/// <summary>
		/// When true, a press on empty space only enters State.Pressed, and the lasso starts once
		/// the mouse moves with the left button held. When false, the press enters LassoSelection
		/// at once and turns snapping off.
		/// </summary>
		public bool LassoStartOnMove {get; set;} = true;
		/// <summary>
		/// Also gates the right-click bend path and decides which edit tools are offered: with it,
		/// bend tools become the default; without it, the choice depends on whether the click lies
		/// on an endpoint or a midpoint.
		/// </summary>
		public bool EnableArc {get; set;} = true;
		// arcs can be drawn as sub tools
		public bool DrawSelectionMarksOnFeedback {get; set;} = true;
		/// <summary>
		/// Gates only Ctrl+C, Ctrl+X and Ctrl+V in OnKeyDown; Delete, Escape and Ctrl+A do not
		/// depend on it.
		/// </summary>
		public bool ClipboardOperationsEnabled {get; set;} = true;
		
		/// <summary>
		/// When false, OnMouseMove returns early. Handlers clear it after a finished click action
		/// (toggle, hole removal, lasso close), so holding the button cannot start a drag or lasso.
		/// Every left press or release sets it back to true.
		/// </summary>
		private bool _enabled = true;

		/// <summary>
		/// Built on first read from the factory of ActualDrawing, given four pens, its reference
		/// count raised once, and registered with that drawing. Later reads return the cached
		/// instance even if ActualDrawing has since switched. The setter only swaps the field,
		/// without touching counts or registration, and assigning null makes the next read build a
		/// fresh resource.
		/// </summary>
		public VisualGraphicsResource LineRsc
		{
			get{
				if(_lineRsc == null){
					_lineRsc = ActualDrawing.Factory.GetGraphicsResource();
					_lineRsc.SetPens(
						new VisualPen(new Vect4(0.039216,0.07451,0.792157,1), 2),
						new VisualPen(new Vect4(1,0,0,1), 2),
						new VisualPen(new Vect4(0,0,0,1), 1),
						new VisualPen(new Vect4(0,0,0,1), 1)
					);
					_lineRsc.IncRefCounter();
					ActualDrawing.AddResource(_lineRsc);
				}
				return _lineRsc;
			}
			set{
				_lineRsc = value;
			}
		}

		/// <summary>
		/// Same lazy pattern as LineRsc; only the first pen's colour differs.
		/// </summary>
		public VisualGraphicsResource PolylineRsc
		{
			get{
				if(_polylineRsc == null){
					_polylineRsc = ActualDrawing.Factory.GetGraphicsResource();
					_polylineRsc.SetPens(
						new VisualPen(new Vect4(0.792157,0.039216,0.039216,1), 2),
						new VisualPen(new Vect4(1,0,0,1), 2),
						new VisualPen(new Vect4(0,0,0,1), 1),
						new VisualPen(new Vect4(0,0,0,1), 1)
					);

					_polylineRsc.IncRefCounter();
					ActualDrawing.AddResource(_polylineRsc);
				}
				return _polylineRsc;
			}
			set {
				_polylineRsc = value;
			}
		}

		/// <summary>
		/// Same lazy pattern as PolylineRsc, plus four brushes. The first, third and fourth brushes
		/// are all-zero vectors, and only the second carries nonzero values.
		/// </summary>
		public VisualGraphicsResource PolygonRsc
		{
			get{
				if(_polygonRsc == null) {
					_polygonRsc = ActualDrawing.Factory.GetGraphicsResource();
					_polygonRsc.SetPens(
						new VisualPen(new Vect4(0.792157,0.039216,0.039216,1), 2),
						new VisualPen(new Vect4(1,0,0,1), 2),
						new VisualPen(new Vect4(0,0,0,1), 1),
						new VisualPen(new Vect4(0,0,0,1), 1)
					);

					_polygonRsc.SetBrushes(
						new VisualBrush(new Vect4(0,0,0,0)),
						new VisualBrush(new Vect4(1,0,0,0.2)),
						new VisualBrush(new Vect4(0,0,0,0)),
						new VisualBrush(new Vect4(0,0,0,0))
					);

					_polygonRsc.IncRefCounter();
					ActualDrawing.AddResource(_polygonRsc);
				}
				return _polygonRsc;
			}
			set {
				_polygonRsc = value;
			}
		}

		/// <summary>
		/// Single pen of width 1. DrawFeedbackLine uses it for the lasso outline.
		/// </summary>
		public VisualGraphicsResource FeedbackLightRsc
		{
			get{
				if(_feedbackLightRsc == null){
					_feedbackLightRsc = ActualDrawing.Factory.GetGraphicsResource();
					_feedbackLightRsc.SetPen(new VisualPen(new Vect4(0,0,0,1), 1));
					_feedbackLightRsc.IncRefCounter();
					ActualDrawing.AddResource(_feedbackLightRsc);
				}
				return _feedbackLightRsc;
			}
			set{
				_feedbackLightRsc = value;
			}
		}

		/// <summary>
		/// Like FeedbackLightRsc, but with a pen of width 2.
		/// </summary>
		public VisualGraphicsResource FeedbackStrongRsc
		{
			get{
				if(_feedbackStrongRsc == null){
					_feedbackStrongRsc = ActualDrawing.Factory.GetGraphicsResource();
					_feedbackStrongRsc.SetPen(new VisualPen(new Vect4(0,0,0,1), 2));
					_feedbackStrongRsc.IncRefCounter();
					ActualDrawing.AddResource(_feedbackStrongRsc);
				}
				return _feedbackStrongRsc;
			}
			set{
				_feedbackStrongRsc = value;
			}
		}

		/// <summary>
		/// Like FeedbackLightRsc, but the pen uses the SolidDotted line style.
		/// </summary>
		public VisualGraphicsResource FeedbackDottedRsc
		{
			get{
				if(_feedbackDottedRsc == null){
					_feedbackDottedRsc = ActualDrawing.Factory.GetGraphicsResource();
					_feedbackDottedRsc.SetPen(new VisualPen(new Vect4(0,0,0,1), 1, VisualPen.LineStyles.SolidDotted));
					_feedbackDottedRsc.IncRefCounter();
					ActualDrawing.AddResource(_feedbackDottedRsc);
				}
				return _feedbackDottedRsc;
			}
			set{
				_feedbackDottedRsc = value;
			}
		}

        /// <summary>
        /// Filter used by DeleteElements: when set, only elements for which it returns true are
        /// removed; when null, every element passed in is removed.
        /// </summary>
        public Func<VisualDrawingElement, bool> CanDelete { get; set; }

		/// <summary>
		/// Drawing in which lazy resources are created: the active sub tool's drawing while one is
		/// set, otherwise mDrawing. Picking, selection and deletion in this class always use
		/// mDrawing directly.
		/// </summary>
		protected VisualDrawingDatabase ActualDrawing
		{
			get{
				if(ActiveTool != null)
					return ActiveTool.Drawing;
				else
					return mDrawing;
			}
		}

		/// <summary>
		/// Read in HandleNonSelectionTool. When true and the polygon tool is chosen, a left click
		/// on a selected shape starts the hole tool instead of a new polygon.
		/// </summary>
		protected bool _allowHolesInPolygon = true;
		public bool AllowHolesInPolygon {
			get{
				return _allowHolesInPolygon;
			} 
			set{
				_allowHolesInPolygon = value;
			}
		}

		/// <summary>
		/// Decides how left presses are dispatched and which sub tool GetUserSelectedTool returns.
		/// </summary>
		public CDTools UserSelection {get; set;}
		/// <summary>
		/// Only ExtendOrSplitLines counts. It is activated on any left press without a pick or
		/// selection check, it wins over Shift, and it suppresses the right-click positioning
		/// dialog.
		/// </summary>
		public bool IsSpecialToolSelected
		{
			get { return UserSelection == CDTools.ExtendOrSplitLines; }
		}

		Guid _layer;
		/// <summary>
		/// Every set is forwarded to the active sub tool. The value restricts the picks for Shift
		/// clicks, Select clicks, the lasso and Ctrl+A, and is the layer of the lasso feedback
		/// lines.
		/// </summary>
		public Guid Layer {get{return _layer;} set{
				_layer = value; 
				if(ActiveTool != null) ActiveTool.Layer = _layer;
		}}
		
		int _drawingPriority;
		/// <summary>
		/// Forwarded to the active sub tool on set, and used as the priority of lasso feedback
		/// lines.
		/// </summary>
		public int DrawingPriority {get{return _drawingPriority;} set{
				_drawingPriority = value;
				if(ActiveTool != null) ActiveTool.DrawingPriority = _drawingPriority;
		}}

		/// <summary>
		/// Stored in the inherited mSnapToGrid field and forwarded to the active sub tool.
		/// </summary>
		public bool SnapToGrid {get{return mSnapToGrid;} set{
				mSnapToGrid = value;
				if (ActiveTool != null)
					ActiveTool.SnapToGrid = mSnapToGrid;
		}}

		/// <summary>
		/// Set only by SetSubTool and cleared only by Activate. While it is set, ActualDrawing
		/// follows its Drawing.
		/// </summary>
		public CadDrawingTool ActiveTool {get; private set;}

		/// <summary>
		/// Each sub tool is created once and reused. The right-click code writes element data
		/// (segments, edges, indices) into these instances before offering them, and those values
		/// stay until the next write.
		/// </summary>
		public CDArcTool ArcTool {get;}
		public CDLineTool LineTool {get;}
		public CDStretchLineTool StretchLineTool {get;}
		public CDDivideLineTool DivideLineTool {get;}
		public CDBendSegmentTool BendSegmentTool {get;}
		public CDPolylineTool PolylineTool {get;}
		public CDBendPolylineEdgeTool BendPolylineEdgeTool {get;}
		public CDDividePolylineEdgeTool DividePolylineEdgeTool {get;}
		public CDMovePolylineVertexTool MovePolylineVertexTool {get;}
		public CDPolygonTool PolygonTool {get;}
		public CDDrawHoleInPolygonTool HoleInPolygonTool {get;}
		public CDBendPolygonEdgeTool BendPolygonEdgeTool {get;}
		public CDDividePolygonEdgeTool DividePolygonEdgeTool {get;}
		public CDMovePolygonVertexTool MovePolygonVertexTool {get;}
		public CDPictureTool PictureTool {get;}
		public CDTranslateTool TranslateTool {get;}
		public CDRotateTool RotateTool {get;}
		public CDMirrorTool MirrorTool {get;}
		public CDExtendOrSplitLinesTool ExtendOrSplitLinesTool {get;}

		readonly SetAvailableTools _setAvailableTools;
		readonly ClearAvailableTools _clearAvailableTools;
		/// <summary>
		/// Public field checked in OnRightButtonDown before any built-in right-click handling.
		/// </summary>
		public HandleRightClick OnRightClick;

		/// <summary>
		/// Stores the two callbacks and builds every sub tool with the same executor. It does not
		/// attach to a control; CreateAndAttach or Activate does that.
		/// </summary>
		public CDMainTool(VisualDrawingTool.ApplicationExecute appExec, SetAvailableTools availableTools, ClearAvailableTools clearAvailableTools) :
			base(appExec)
		{
			_setAvailableTools = availableTools;
			_clearAvailableTools = clearAvailableTools;
			this.ArcTool = new CDArcTool(appExec);
			this.LineTool = new CDLineTool(appExec);
			this.StretchLineTool = new CDStretchLineTool(appExec);
			this.DivideLineTool = new CDDivideLineTool(appExec);
			this.BendSegmentTool = new CDBendSegmentTool(appExec);
			this.PolylineTool = new CDPolylineTool(appExec, true, false, false);
			this.BendPolylineEdgeTool = new CDBendPolylineEdgeTool(appExec);
			this.DividePolylineEdgeTool = new CDDividePolylineEdgeTool(appExec);
			this.MovePolylineVertexTool = new CDMovePolylineVertexTool(appExec, true, false, true);
			this.PolygonTool = new CDPolygonTool(appExec);
			this.HoleInPolygonTool = new CDDrawHoleInPolygonTool(appExec);
			this.BendPolygonEdgeTool = new CDBendPolygonEdgeTool(appExec);
			this.DividePolygonEdgeTool = new CDDividePolygonEdgeTool(appExec);
			this.MovePolygonVertexTool = new CDMovePolygonVertexTool(appExec);
			this.PictureTool = new CDPictureTool(appExec);
			this.TranslateTool = new CDTranslateTool(appExec);
			this.RotateTool = new CDRotateTool(appExec);
			this.MirrorTool = new CDMirrorTool(appExec);
			this.ExtendOrSplitLinesTool = new CDExtendOrSplitLinesTool(appExec);
		}

		/// <summary>
		/// Builds the tool and installs it as the control's single active tool.
		/// </summary>
		public static CDMainTool CreateAndAttach(GdiUserControl control, VisualDrawingTool.ApplicationExecute appExec, SetAvailableTools setAvailableTools, ClearAvailableTools clearAvailableTools)
		{
			CDMainTool tool = new CDMainTool(appExec, setAvailableTools, clearAvailableTools);
			control.SetOneTool(tool);
			return tool;
		}
		
		/// <summary>
		/// Back to enabled and idle, which drops any pending press or open lasso. ActiveTool is not
		/// touched.
		/// </summary>
		public override void Reset() {
			base.Reset();
			_enabled = true;
			_state = State.None;
		}
		
		/// <summary>
		/// Returns control with _enabled false, so mouse moves are ignored until the next button
		/// event.
		/// </summary>
		public void Activate(GdiUserControl control) {
			Activate(control, false);
		}
		
		/// <summary>
		/// Reports the finishing sub tool first, and only when both a sub tool and a handler exist,
		/// since the event reads ActiveTool.Type before ActiveTool is cleared below. It then
		/// reinstalls this tool on the control and clears the offered tools.
		/// </summary>
		public void Activate(GdiUserControl control, bool enabled) {
			if (ActiveTool != null && SubToolFinished != null)
				SubToolFinished(ActiveTool.Type);
			control.SetOneTool(this);
			_clearAvailableTools();
			_enabled = enabled;
			ActiveTool = null;
		}

		/// <summary>
		/// Transitions: None to Pressed (or straight to LassoSelection) on a press over empty
		/// space; Pressed to LassoSelection on a left-button move; Pressed to None on release;
		/// LassoSelection to None on a second press away from the start, or on Escape.
		/// </summary>
		enum State{
			None,       // none of the mouse buttons pressed
			Pressed,    // left mouse button pressed, no movement
			LassoSelection}
		;

		State _state = State.None;
		/// <summary>
		/// World position of the last left or right press, or a point typed into the positioning
		/// dialog. It anchors the lasso and every handler's pick, and it is passed to sub tools as
		/// their start.
		/// </summary>
		Vect2 _firstClick;

		public override void OnLeftButtonDown(Vect2 pMousepos)
		{
			base.OnLeftButtonDown(pMousepos);
			
			// Re-enabled on every press; the handlers below may disable it again.
			_enabled = true;

			switch(_state)
			{
			case State.None:
				{
					// Kept in world coordinates; each handler transforms it back to device
					// coordinates before picking.
					_firstClick = ActualMouseposWorld;
					// The order of checks sets precedence: hole removal (unless Shift), the
					// special tool, Shift toggling, Select, then every other tool. Shift therefore
					// overrides drawing tools, but not ExtendOrSplitLines.
					if ((UserSelection == CDTools.RemoveHole) && !GdiDrawingControl.ShiftKeyPressed)
					{
						HandleRemoveHole();
					}
					else if(IsSpecialToolSelected) {
						HandleSpecialTool();
					}
					else if (GdiDrawingControl.ShiftKeyPressed) {
						HandleShiftKeyPressed();
					}
					else if (UserSelection == CDTools.Select) {
						HandleSelectionTool();
					}
					else if (UserSelection != CDTools.Select) {
						HandleNonSelectionTool();
					}
					break;
				}
			// The lasso closes on a second press, not on release. A press at the same world point
			// as the start is ignored and the lasso stays open.
			case State.LassoSelection:
				if(!ApproximateComparer.Default.Equals(_firstClick, ActualMouseposWorld)) {
					// Pick takes a device-space rectangle, so the start point is transformed back
					// and paired with the control-space mouse position. Min and max keep width and
					// height non-negative in any drag direction: start (200,50) and mouse (80,120)
					// give a rectangle at (80,50) of size 120×70.
					Vect2 firstClickCtrlCoords = Device.TransformToDevice.HomogeneTransform(_firstClick);
					Vect2 mn = Vect2.MinCoords(firstClickCtrlCoords, ActualMouseposCtrl);
					Vect2 mx = Vect2.MaxCoords(firstClickCtrlCoords, ActualMouseposCtrl);
					Welnevan.Math.Geometry.Rectangle rect = new Welnevan.Math.Geometry.Rectangle(mn.x, mn.y, mx.x - mn.x, mx.y - mn.y);
					List<Hit> hits = mDrawing.Pick(rect, false, Layer, Device);
					foreach (var hit in hits)
						mDrawing.SelectElement(hit, !hit.Top.IsSelected); // can toggle
					_state = State.None;
					// Blocks OnMouseMove until the release, so the held button cannot reopen a
					// lasso at once.
					_enabled = false;
					// Snapping was turned off when the lasso began, so it is restored here.
					IsSnapEnabled = true;
				}
				break;
			}
		}

		public override void OnLeftButtonUp(Vect2 pMousepos)
		{
			// The release re-enables mouse moves and cancels a press that never moved, so a plain
			// click on empty space ends without a lasso. An open lasso stays open across the
			// release.
			base.OnLeftButtonUp (pMousepos);
			_enabled = true;
			if (_state == State.Pressed)
			{
				_state = State.None;			
			}
		}

		public override void OnRightButtonDown(Vect2 pMousepos)
		{
			base.OnRightButtonDown(pMousepos);

            if (OnRightClick != null)
            {
                if (OnRightClick(pMousepos))
                    return;
            }
			
			// Only when idle; during a pending press or an open lasso, a right click does nothing
			// more.
			if(_state == State.None)
			{
				_firstClick = ActualMouseposWorld;
				// The bend path needs EnableArc, Select mode and a fill hit. Anything else falls
				// into the else branch below.
				Hit bendHit = BendableHit();
				if(EnableArc && (UserSelection == CDTools.Select) && bendHit != null)
				{
					// Configures the sub tools and reports them through the callback. The bending
					// dialog follows only if ActiveTool is a CDBendingTool after that call.
					GetAvailableTools(bendHit);
					if(ActiveTool is CDBendingTool)
					{
						var bendingTool = (ActiveTool as CDBendingTool);
						// The dialog is seeded with the bending tool's segment and the distance it
						// computes for the clicked point. OK forwards the dialog's point as a
						// button press; cancel hands control back to this tool.
						DistanceDialog dlg = new DistanceDialog(bendingTool.BaseSegment, bendingTool.GetDistance(_firstClick));
						dlg.Location = GetLocation(bendingTool.GdiDrawingControl, pMousepos, dlg);
						if(dlg.ShowDialog() == DialogResult.OK) {
							bendingTool.HandleButtonDown(dlg.Point);
						}
						else {
							Activate(bendingTool.GdiDrawingControl);
						}
						GdiDrawingControl.Refresh();
					}
				}
				else
				{
					// With a selection, a right click only clears it. The positioning dialog
					// appears only when nothing is selected, no Shift or special tool is active,
					// and a drawing or transform tool is chosen.
					if (mDrawing.SelectedCount > 0) {
						mDrawing.SelectAll(false);
					}
					else if (!IsSpecialToolSelected && !GdiDrawingControl.ShiftKeyPressed && UserSelection != CDTools.Select) {
						var dlg = new SimplePositioningDialog(ActualMouseposWorld);
						dlg.Location = GetLocation(GdiDrawingControl, pMousepos, dlg);
						if(dlg.ShowDialog() == DialogResult.OK) {
							// The typed coordinates replace the clicked point, so the tool starts
							// exactly there.
							_firstClick = new Vect2(dlg.XCoord.DoubleValue, dlg.YCoord.DoubleValue);
							HandleNonSelectionTool();
						}
					}
				}
			}
		}

		/// <summary>
		/// Places the dialog 10 pixels right of the cursor in screen coordinates, then moves it up
		/// or left so it stays within the bottom and right edges of the primary screen's working
		/// area. Only those two edges are checked. For example, bottom 1040, dialog height 300 and
		/// cursor y 900 give y = 740.
		/// </summary>
		private static Point GetLocation(Control control, Vect2 mousePos, Control dlg)
		{
			Point p1 = control.PointToScreen(new Point((int)mousePos.x + 10, (int)mousePos.y));
			if(p1.Y + dlg.Height > Screen.PrimaryScreen.WorkingArea.Bottom) {
				p1.Y = Screen.PrimaryScreen.WorkingArea.Bottom - dlg.Height;
			}
			if(p1.X + dlg.Width > Screen.PrimaryScreen.WorkingArea.Right) {
				p1.X = Screen.PrimaryScreen.WorkingArea.Right - dlg.Width;
			}
			return p1;
		}

		public override void OnMouseMove (Vect2 pMousepos, VisualDrawingTool.MouseButtons pButton)
		{
			base.OnMouseMove (pMousepos, pButton);
			
			// Stays off after a completed click action until the next button event.
			if(!_enabled) {
				return;
			}
			if (LeftMouseButtonPressed)
			{
				// The pick is not limited to a layer and does not check whether the hit element is
				// selected. Any element under the start point, while something is selected, turns
				// the drag into a translation.
				if (mDrawing.SelectedCount > 0) {
					// first check if we are on a selected object. if so, we want to do the this rather than starting a lasso selection
					Hit hit = mControl.PickFirst(Device.TransformToDevice.HomogeneTransform(_firstClick));
					if (hit != null) {
						_state = State.None;
						// TranslateTool starts from _firstClick, not from the current mouse
						// position.
						SetSubTool(GdiDrawingControl, TranslateTool);
						return;
					}
				}
				// Only a pending press becomes a lasso; in State.None a drag that misses every
				// element does nothing here.
				if (_state == State.Pressed)
				{
					_state = State.LassoSelection;
					IsSnapEnabled = false;
				}
			}

		}

		public void DeleteElements()
		{
			// Works on a copy of the selection, so removing elements does not change the
			// collection being enumerated.
			DeleteElements(mDrawing.SelectedElementsCopy);
		}

		/// <summary>
		/// Builds one batch of RemoveElementCommand, keyed by element Id against mDrawing and
		/// filtered through CanDelete when it is set. The batch reaches the executor only if at
		/// least one command remains, so an empty selection, or one fully rejected by the filter,
		/// executes nothing.
		/// </summary>
		public void DeleteElements(IEnumerable<VisualDrawingElement> elements)
		{
			BatchCommand removeCommands;
			if (CanDelete == null)
				removeCommands = new BatchCommand(elements.Select(e => new RemoveElementCommand(e.Id, mDrawing)), false);
			else
				removeCommands = new BatchCommand(elements.Where(CanDelete).Select(e => new RemoveElementCommand(e.Id, mDrawing)), false);
			
			if (removeCommands.Commands.Count > 0)
				mApplicationExecute(removeCommands);
		}

		/// <summary>
		/// Holds the Clone() results of the last copy or cut. Each copy replaces it as a whole, and
		/// paste leaves it in place, so the same content can be pasted again.
		/// </summary>
		readonly List<VisualDrawingElement> _clipboard = new List<VisualDrawingElement>();

		[Obsolete("You should avoid using this method as clipboard operations are not properly implemented in VisualDrawing.")]
		public void CopyElements()
		{
			CopyElements(mDrawing.SelectedElementsCopy);
		}

		[Obsolete("You should avoid using this method as clipboard operations are not properly implemented in VisualDrawing.")]
		public void CopyElements(List<VisualDrawingElement> elements)
		{
			// Cleared first, so copying an empty list empties the clipboard.
			_clipboard.Clear();
			
			foreach (var elem in elements)
				_clipboard.Add(elem.Clone());
		}

		[Obsolete("You should avoid using this method as clipboard operations are not properly implemented in VisualDrawing.")]
		public void CutElements()
		{
			CutElements(mDrawing.SelectedElementsCopy);
		}

		[Obsolete("You should avoid using this method as clipboard operations are not properly implemented in VisualDrawing.")]
		public void CutElements(List<VisualDrawingElement> elements)
		{
			// Copy runs before delete, so elements rejected by CanDelete are still copied but stay
			// in the drawing.
			CopyElements(elements);
			DeleteElements(elements);
		}

		[Obsolete("You should avoid using this method as clipboard operations are not properly implemented in VisualDrawing. " +
		          "All the entities referred by the pasted elements might be missing in the destination DB.")]
		public void PasteElements()
		{
			// Every clipboard element becomes an AddElementCommand in one batch. An empty
			// clipboard still executes a batch with no commands.
			mApplicationExecute(new BatchCommand(_clipboard.Select(e => new AddElementCommand(e, mDrawing, false) as Command), false));
		}
		
		public override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			
			// Keys act only in State.None, plus Escape during a lasso. In State.Pressed every key
			// is ignored.
			switch (_state)
			{
			case State.None:
				{
					switch (e.KeyCode)
					{
					case Keys.Delete:
						// Deletes the selection, still subject to CanDelete.
						DeleteElements();
						break;
					case Keys.Escape:
						mDrawing.SelectAll(false);
						break;
					case Keys.C:
						if (ClipboardOperationsEnabled && GdiDrawingControl.ControlKeyPressed)
						{
							CopyElements();
						}
						break;
					case Keys.X:
						if (ClipboardOperationsEnabled && GdiDrawingControl.ControlKeyPressed)
							CutElements();
						break;
					case Keys.V:
						if (ClipboardOperationsEnabled && GdiDrawingControl.ControlKeyPressed)
							PasteElements();
						break;
					case Keys.A:
						if (GdiDrawingControl.ControlKeyPressed)
							mDrawing.SelectAll(true, Layer);
						break;					
					}
				}
				break;
				
			case State.LassoSelection:
				{
					if(e.KeyCode == Keys.Escape)
					{
						// cancel lasso selection
						_state = State.None;
						// Snapping is restored, and the selection is left as it was before the
						// lasso.
						IsSnapEnabled = true;
					}
				}
				break;
			}
			
		}

		public override void DrawFeedback()
		{
			base.DrawFeedback();

			// Selection marks are drawn first, so the lasso outline is drawn over them.
			if(DrawSelectionMarksOnFeedback) {
				SelectionMarks.DrawSelectionMarks(mDrawing, Device);
			}

			switch(_state)
			{
			case State.LassoSelection:
				{
					// The two remaining corners of the axis-aligned rectangle spanned by the start
					// point and the mouse, in world coordinates.
					var corner1 = new Vect2(_firstClick.x, ActualMouseposWorld.y);
					var corner2 = new Vect2(ActualMouseposWorld.x, _firstClick.y);
					// The outline is drawn only when the rectangle has both width and height. A
					// drag along one axis draws nothing: start (0,0) and mouse (5,0) make corner1
					// (0,0) equal to the start.
					if (!_firstClick.ApproximateEquals(corner1) && !ActualMouseposWorld.ApproximateEquals(corner1) &&
					    !_firstClick.ApproximateEquals(corner2) && !ActualMouseposWorld.ApproximateEquals(corner2))
					{
						DrawFeedbackLine(_firstClick, corner1);
						DrawFeedbackLine(corner1, ActualMouseposWorld);
						DrawFeedbackLine(_firstClick, corner2);
						DrawFeedbackLine(corner2, ActualMouseposWorld);
					}
				}
				break;
			}
		}
		
		/// <summary>
		/// Skips zero-length segments. Each call builds a fresh line from the factory, using the
		/// light feedback resource, the identity transform and the current layer and priority, and
		/// draws it straight to the device.
		/// </summary>
		void DrawFeedbackLine(Vect2 pStart, Vect2 pEnd)
		{
			if(!ApproximateComparer.Default.Equals(pStart, pEnd)) {
				mDrawing.Factory.GetVisualLine(_layer, _drawingPriority, null, Matrix3x3.Identity,
				                               FeedbackLightRsc, pStart, pEnd).Draw(mControl.Device);
			}
		}
		
		/// <summary>
		/// A null tool is ignored, so ActiveTool keeps its previous value. The tool receives this
		/// main tool and _firstClick as its start.
		/// </summary>
		public void SetSubTool(VisualDrawing.IDrawingControl control, CadDrawingTool tool)
		{
			if (tool != null)
			{
				ActiveTool = tool;
				tool.Activate(control, this, _firstClick);
			}
		}

        /// <summary>
        /// Select, RemoveHole and any unlisted value return null.
        /// </summary>
        CadDrawingTool GetUserSelectedTool()
        {
            switch (UserSelection)
            {
                case CDTools.Arc:
                    return ArcTool;
                case CDTools.Line:
                    return LineTool;
                case CDTools.Polyline:
                    return PolylineTool;
                case CDTools.Polygon:
                    return PolygonTool;
                case CDTools.Picture:
                    return PictureTool;
                case CDTools.Translate:
                    return TranslateTool;
                case CDTools.Rotate:
                    return RotateTool;
                case CDTools.Mirror:
                    return MirrorTool;
                case CDTools.ExtendOrSplitLines:
                    return ExtendOrSplitLinesTool;
                case CDTools.StretchLine:
                    return StretchLineTool;
                case CDTools.DivideLine:
                    return DivideLineTool;
                case CDTools.BendSegment:
                    return BendSegmentTool;
                case CDTools.BendPolylineEdge:
                    return BendPolylineEdgeTool;
                case CDTools.BendPolygonEdge:
                    return BendPolygonEdgeTool;
                case CDTools.DividePolylineEdge:
                    return DividePolylineEdgeTool;
                case CDTools.DividePolygonEdge:
                    return DividePolygonEdgeTool;
                case CDTools.MovePolylineVertex:
                    return MovePolylineVertexTool;
                case CDTools.MovePolygonVertex:
                    return MovePolygonVertexTool;
                case CDTools.PolygonHole:
                    return HoleInPolygonTool;
                default:
                    return null;
            }
        }

        #region right clicks
        // available for editing right-clicked element
        void GetAvailableTools(Hit hit)
        {
            var line = hit.Top as VisualLine;
            if (line != null)
            {
                GetAvailableTools(line);
                return;
            }

            var arc = hit.Top as VisualSimpleArc;
            if (arc != null)
            {
                GetAvailableTools(arc);
                return;
            }

            var polyline = hit.Top as VisualPolyCurve;
            if (polyline != null)
            {
                GetAvailableTools(polyline, hit);
                return;
            }

            var polygon = hit.Top as VisualShape;
            if (polygon != null)
            {
                GetAvailableTools(polygon, hit);
                return;
            }
        }

        /// <summary>
        /// With EnableArc, offers divide and bend with bend as default. Without it, a click on an
        /// endpoint offers only stretch, a click on the midpoint offers divide and bend with divide
        /// as default, and any other point offers divide and bend with translate as default. All
        /// point tests use approximate comparison.
        /// </summary>
        void GetAvailableTools(VisualLine line)
        {
            if (line == null)
                throw new ArgumentNullException("line", "Invalid VisualLine");

            CadDrawingTool defaultTool = TranslateTool;
            List<CadDrawingTool> elementTools = new List<CadDrawingTool>();
            List<CadDrawingTool> transformationTools =
                new List<CadDrawingTool>(new[] { (CadDrawingTool)TranslateTool, RotateTool, MirrorTool });

            if (EnableArc)
            {
                DivideLineTool.Line = line;
                elementTools.Add(DivideLineTool);
                BendSegmentTool.Segment = line;
                elementTools.Add(BendSegmentTool);
                defaultTool = BendSegmentTool;
            }
            else
            {
                if (ApproximateComparer.Default.Equals(_firstClick, line.Segment.Start) ||
                    ApproximateComparer.Default.Equals(_firstClick, line.Segment.End))
                {
                    StretchLineTool.Line = line;
                    elementTools.Add(StretchLineTool);
                    defaultTool = StretchLineTool;
                }
                else if (ApproximateComparer.Default.Equals(_firstClick, line.Segment.Middle))
                {
                    DivideLineTool.Line = line;
                    elementTools.Add(DivideLineTool);
                    BendSegmentTool.Segment = line;
                    elementTools.Add(BendSegmentTool);
                    defaultTool = DivideLineTool;
                }
                else
                {
                    DivideLineTool.Line = line;
                    elementTools.Add(DivideLineTool);
                    BendSegmentTool.Segment = line;
                    elementTools.Add(BendSegmentTool);
                }
            }

            _setAvailableTools(elementTools, transformationTools, defaultTool);
        }

        /// <summary>
        /// The bend tool is always offered, but it becomes the default only when EnableArc is set;
        /// otherwise translate stays the default.
        /// </summary>
        void GetAvailableTools(VisualSimpleArc arc)
        {
            if (arc == null)
                throw new ArgumentNullException("arc", "Invalid (circular) arc");

            CadDrawingTool defaultTool = TranslateTool;
            List<CadDrawingTool> elementTools = new List<CadDrawingTool>();
            List<CadDrawingTool> transformationTools = new List<CadDrawingTool>(new[]
                {
                    (CadDrawingTool)TranslateTool, RotateTool, MirrorTool
                });

            BendSegmentTool.Segment = arc;
            elementTools.Add(BendSegmentTool);
            if (EnableArc)
                defaultTool = BendSegmentTool;

            _setAvailableTools(elementTools, transformationTools, defaultTool);
        }

        void GetAvailableTools(VisualPolyCurve polyline, Hit hit)
        {
            if (polyline == null)
                throw new ArgumentNullException("polyline", "Invalid polyline");

            CadDrawingTool defaultTool = TranslateTool;
            List<CadDrawingTool> elementTools = new List<CadDrawingTool>();
            List<CadDrawingTool> transformationTools = new List<CadDrawingTool>(new[]
                {
                    (CadDrawingTool)TranslateTool, RotateTool, MirrorTool
                });

            // The edge or vertex index comes from Parameters[1] when the hit carries more than one
            // parameter, otherwise 0.
            int index = 0;
            if (hit.ParametersCount > 1)
                index = (int)hit.Parameters[1];
            switch (hit.Type)
            {
                case Hit.Types.VecMarker:
                case Hit.Types.VecLine:
                    var lines = new List<VisualCurve>();
                    for (int i = 0; i < polyline.CurveCount; ++i)
                        lines.Add(polyline[i]);

                    // A marker index refers to a vertex, a line index to an edge. For example,
                    // VecLine index 3 gives prev 2 and next 3; VecMarker index 3 gives prev 3 and
                    // next -1; index 0 always gives prev -1.
                    int lineCorrection = hit.Type == Hit.Types.VecMarker ? 1 : 0;
                    MovePolylineVertexTool.Polyline = polyline;
                    MovePolylineVertexTool.PrevLineIndex = index > 0 ? index - 1 + lineCorrection : -1;
                    MovePolylineVertexTool.NextLineIndex = hit.Type == Hit.Types.VecLine ? index : -1;
                    MovePolylineVertexTool.Lines = lines;

                    elementTools.Add(MovePolylineVertexTool);
                    defaultTool = MovePolylineVertexTool;
                    break;
                case Hit.Types.Fill:
                    var edges = new List<VisualCurve>();
                    for (int i = 0; i < polyline.CurveCount; ++i)
                        edges.Add(polyline[i]);

                    // With EnableArc the clicked edge is offered for bending. Without it, only a
                    // straight edge clicked at its exact midpoint is offered for division; any
                    // other click leaves just the transformation tools.
                    if (EnableArc)
                    {
                        BendPolylineEdgeTool.Polyline = polyline;
                        BendPolylineEdgeTool.Edge = polyline[index];
                        BendPolylineEdgeTool.Edges = edges;

                        elementTools.Add(BendPolylineEdgeTool);
                        defaultTool = BendPolylineEdgeTool;
                    }
                    else if (!EnableArc && polyline[index] is VisualLine && ApproximateComparer.Default.Equals(_firstClick, ((VisualLine)polyline[index]).Segment.Middle))
                    {
                        DividePolylineEdgeTool.Polyline = polyline;
                        DividePolylineEdgeTool.Line = (VisualLine)polyline[index];
                        DividePolylineEdgeTool.Lines = edges;

                        elementTools.Add(DividePolylineEdgeTool);
                        defaultTool = DividePolylineEdgeTool;
                    }
                    break;
            }

            _setAvailableTools(elementTools, transformationTools, defaultTool);
        }

        void GetAvailableTools(VisualShape polygon, Hit hit)
        {
            if (polygon == null)
                throw new ArgumentNullException("polygon", "Invalid polygon");

            // A hole hit carries the hole index in Parameters[1] and the edge index in
            // Parameters[2]; otherwise the edge index is in Parameters[1], or 0 if absent.
            int holeIndex = 0;
            int itemIndex = 0;
            if (hit.IsHoleHit)
            {
                holeIndex = (int)hit.Parameters[1];
                itemIndex = (int)hit.Parameters[2];
            }
            else if (hit.ParametersCount > 1)
                itemIndex = (int)hit.Parameters[1];

            CadDrawingTool defaultTool = TranslateTool;
            List<CadDrawingTool> elementTools = new List<CadDrawingTool>();
            List<CadDrawingTool> transformationTools = new List<CadDrawingTool>(new[]
                {
                    (CadDrawingTool)TranslateTool, RotateTool, MirrorTool
                });

            switch (hit.Type)
            {
                case Hit.Types.VecMarker:
                case Hit.Types.VecLine:

                    // Lines holds the main contour, and AdditionalLines holds the edges of every
                    // hole.
                    var mainContour = new List<VisualCurve>(polygon.MainContour);
                    var additional = new List<VisualCurve>();
                    foreach (var contour in polygon.Holes)
                    {
                        additional.AddRange(contour);
                    }

                    MovePolygonVertexTool.AllowIntersection = false;
                    MovePolygonVertexTool.Polygon = polygon;
                    MovePolygonVertexTool.NextLineIndex = itemIndex;
                    // The previous edge wraps around the closed contour: with 4 edges, itemIndex 0
                    // gives prev 3 and next 0.
                    MovePolygonVertexTool.PrevLineIndex = itemIndex > 0 ? itemIndex - 1 : mainContour.Count - 1;
                    MovePolygonVertexTool.Lines = mainContour;
                    MovePolygonVertexTool.IsMainContour = true;
                    MovePolygonVertexTool.AdditionalLines = additional;

                    elementTools.Add(MovePolygonVertexTool);
                    defaultTool = MovePolygonVertexTool;
                    break;
                case Hit.Types.Fill:
                    // Same choice between bend and midpoint division as for polylines, applied to
                    // the main contour's edges.
                    var outerEdges = new List<VisualCurve>(polygon.MainContour);
                    if (EnableArc)
                    {
                        BendPolygonEdgeTool.Polygon = polygon;
                        BendPolygonEdgeTool.Edge = outerEdges[itemIndex];
                        BendPolygonEdgeTool.Edges = outerEdges;
                        BendPolygonEdgeTool.IsMainContour = true;

                        elementTools.Add(BendPolygonEdgeTool);
                        defaultTool = BendPolygonEdgeTool;
                    }
                    else if (!EnableArc && outerEdges[itemIndex] is VisualLine && ApproximateComparer.Default.Equals(_firstClick, ((VisualLine)outerEdges[itemIndex]).Segment.Middle))
                    {
                        DividePolygonEdgeTool.Polygon = polygon;
                        DividePolygonEdgeTool.Line = (VisualLine)outerEdges[itemIndex];
                        DividePolygonEdgeTool.Lines = outerEdges;
                        DividePolygonEdgeTool.IsMainContour = true;

                        elementTools.Add(DividePolygonEdgeTool);
                        defaultTool = DividePolygonEdgeTool;
                    }
                    break;
                case Hit.Types.VecLineHole:
                case Hit.Types.VecMarkerHole:
                    // Lines holds the hit hole's edges, and AdditionalLines holds the main contour
                    // plus every other hole. The previous edge index wraps within that hole.
                    var genHoles = new List<List<VisualCurve>>(polygon.Holes);
                    var additional1 = new List<VisualCurve>();
                    additional1.AddRange(polygon.MainContour);
                    for(int i = 0; i < genHoles.Count; i++)
                    {
                        if(i != holeIndex)
                            additional1.AddRange(genHoles[i]);
                    }

                    MovePolygonVertexTool.AllowIntersection = false;
                    MovePolygonVertexTool.Polygon = polygon;
                    MovePolygonVertexTool.NextLineIndex = itemIndex;
                    MovePolygonVertexTool.PrevLineIndex = itemIndex > 0 ? itemIndex - 1 : genHoles[holeIndex].Count - 1;
                    MovePolygonVertexTool.Lines = genHoles[holeIndex];
                    MovePolygonVertexTool.HoleIndex = holeIndex;
                    MovePolygonVertexTool.AdditionalLines = additional1;

                    elementTools.Add(MovePolygonVertexTool);
                    defaultTool = MovePolygonVertexTool;
                    break;
                case Hit.Types.FillHole:
                    // Same bend or midpoint-division choice, applied to the edges of the hit hole.
                    var holes = new List<List<VisualCurve>>(polygon.Holes);
                    if (EnableArc)
                    {
                        BendPolygonEdgeTool.Polygon = polygon;
                        BendPolygonEdgeTool.Edge = holes[holeIndex][itemIndex];
                        BendPolygonEdgeTool.Edges = holes[holeIndex];
                        BendPolygonEdgeTool.HoleIndex = holeIndex;

                        elementTools.Add(BendPolygonEdgeTool);
                        defaultTool = BendPolygonEdgeTool;
                    }
                    else if (!EnableArc && holes[holeIndex][itemIndex] is VisualLine && ApproximateComparer.Default.Equals(_firstClick, ((VisualLine)holes[holeIndex][itemIndex]).Segment.Middle))
                    {
                        DividePolygonEdgeTool.Polygon = polygon;
                        DividePolygonEdgeTool.Line = (VisualLine)holes[holeIndex][itemIndex];
                        DividePolygonEdgeTool.Lines = holes[holeIndex];
                        DividePolygonEdgeTool.HoleIndex = holeIndex;

                        elementTools.Add(DividePolygonEdgeTool);
                        defaultTool = DividePolygonEdgeTool;
                    }
                    break;
            }

            _setAvailableTools(elementTools, transformationTools, defaultTool);
        }
        #endregion

        /// <summary>
        /// A hole is removed only when the press lands on a hole of a shape that is already
        /// selected. Any other press clears the selection.
        /// </summary>
        void HandleRemoveHole()
        {
            Hit hit = mControl.PickFirst(Device.TransformToDevice.HomogeneTransform(_firstClick));
            if (hit != null && (hit.Top is VisualShape) && hit.Top.IsSelected && hit.IsHoleHit)
            {
                int holeIndex = (int)hit.Parameters[1];
                var removeHoleCommand = new RemoveHoleCommand(hit.Top as VisualShape, holeIndex);
                mApplicationExecute(new BatchCommand(removeHoleCommand));
                _enabled = false;
            }
            else
                mDrawing.SelectAll(false);
        }

        /// <summary>
        /// Activates the mapped tool without picking; a null mapping does nothing.
        /// </summary>
        void HandleSpecialTool()
        {
            var tool = GetUserSelectedTool();
            if (tool != null)
                SetSubTool(GdiDrawingControl, tool);
        }

        /// <summary>
        /// Uses a layer-restricted pick. On empty space a pending press or lasso begins; on a hit,
        /// that element's selection is toggled and mouse moves stay off until the release.
        /// </summary>
        void HandleShiftKeyPressed()
        {
            Hit hit = mControl.PickFirst(Device.TransformToDevice.HomogeneTransform(_firstClick), Layer);
            if (hit == null) {
                _state = LassoStartOnMove ? State.Pressed : State.LassoSelection;
                if (_state == State.LassoSelection) {
                    IsSnapEnabled = false;
                }
            } else {
                mDrawing.SelectElement(hit, !hit.Top.IsSelected); // can toggle
                _enabled = false;
            }
        }

        /// <summary>
        /// Returns only fill or hole-fill hits from a pick that is not limited to a layer; vertex
        /// and edge hits give null.
        /// </summary>
        Hit BendableHit()
        {
            Hit hit = mControl.PickFirst(Device.TransformToDevice.HomogeneTransform(_firstClick));
            if(hit != null) {
                if(Hit.Types.Fill == hit.Type || Hit.Types.FillHole == hit.Type)
                    return hit;
            }
            return null;
        }

        /// <summary>
        /// The first hit that is already selected wins, even if it is not the topmost one.
        /// </summary>
        void HandleSelectionTool()
        {
            
            List<Hit> hits = mControl.Pick(Device.TransformToDevice.HomogeneTransform(_firstClick), Layer);
            Hit selectedOne = hits.FirstOrDefault(h => h.Top.IsSelected);
            
            if (hits.Count == 0)
            {
                // A press on empty space with an existing selection only clears it; a lasso can
                // start only when nothing was selected.
                bool skipLassoSelection = mDrawing.SelectedCount > 0;
                mDrawing.SelectAll(false);
                _state = skipLassoSelection ? State.None : LassoStartOnMove ? State.Pressed : State.LassoSelection;
                if (_state == State.LassoSelection)
                {
                    IsSnapEnabled = false;
                }
            }
            else
            {
                // A click on a selected element offers its edit tools. A click on unselected
                // elements replaces the selection with the first hit.
                if (selectedOne != null)
                    GetAvailableTools(selectedOne);
                else
                {
                    mDrawing.SelectAll(false);
                    mDrawing.SelectElement(hits[0], true);
                }
            }
        }

        /// <summary>
        /// Transform tools need a selection. The polygon tool on a selected shape switches to the
        /// hole tool. With nothing selected the chosen drawing tool starts. With a selection, a
        /// click on a selected element offers its edit tools, and any other click clears the
        /// selection.
        /// </summary>
        void HandleNonSelectionTool() {			
            Hit hit = mControl.PickFirst(Device.TransformToDevice.HomogeneTransform(_firstClick));
            CadDrawingTool tool = GetUserSelectedTool();
            if(tool is CDTransformationTool) {
                if(mDrawing.SelectedCount > 0) {
                    SetSubTool(GdiDrawingControl, tool);
                }
            }
            else if(tool is CDPictureTool) {
                PictureTool.Picture = new Bitmap(@"d:\sample.jpg");
                SetSubTool(GdiDrawingControl, PictureTool);
            }
            else if(tool is CDPolygonTool && _allowHolesInPolygon && hit != null && (hit.Top is VisualShape) && hit.Top.IsSelected) {
                HoleInPolygonTool.OwnerPolygon = hit.Top as VisualShape;
                SetSubTool(GdiDrawingControl, HoleInPolygonTool);
            }
            else if(mDrawing.SelectedCount == 0) {
                SetSubTool(GdiDrawingControl, tool);
            }
            else if(hit == null) {
                mDrawing.SelectAll(false);
            }
            else if(hit.Top.IsSelected) {
                GetAvailableTools(hit);
            }
            else {
                mDrawing.SelectAll(false);
            }
        }
    }
}
