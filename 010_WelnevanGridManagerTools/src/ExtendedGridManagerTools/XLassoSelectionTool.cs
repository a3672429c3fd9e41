/*
 * Provides rubber-band rectangle selection. A left press records a corner and moves from StandBy
 * to Pressed. Once the mouse moves past ActivationToleranceDistanceInPixels the state becomes
 * Dragging, and each further move repaints the control. On release, DoSelect picks every object
 * inside the rectangle spanned by _firstPointCtrl and the current MouseposCtrl. While dragging,
 * DrawFeedback outlines that rectangle with a pen built from SelectionColor.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.GridObjects;
using System.Windows.Forms;
using GdiDrawingControl;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XLassoSelectionTool : XGridObjectSelectionTool
    {
        /// <summary>
        /// StandBy waits for a press, Pressed has seen a press but not enough movement, and
        /// Dragging shows and later applies the rectangle.
        /// </summary>
        protected enum State { StandBy, Pressed, Dragging };

        protected State _state;

        /// <summary>
        /// Fixed corner of the rectangle in control coordinates. It is set on press and moved to
        /// the mouse position at which dragging actually begins.
        /// </summary>
        protected Vect2 _firstPointCtrl;


        private Vect4 _selectionColor = Vect4.Red;

        /// <summary>
        /// The setter disposes the old pen and builds a new one, so the next DrawFeedback already
        /// uses the new color.
        /// </summary>
        public Vect4 SelectionColor {
            get { return _selectionColor; }
            set
            {
                _selectionColor = value;

                if (_selectionPen != null)
                    _selectionPen.Dispose();

                _selectionPen = this.CreatePenForCurrentColor();
            }
        }

        /// <summary>
        /// Set to 3.0 by the constructor; movement up to this many pixels still counts as a click.
        /// </summary>
        public double ActivationToleranceDistanceInPixels { get; set; }


        private System.Drawing.Pen CreatePenForCurrentColor()
        {
            return new System.Drawing.Pen(SelectionColor.Convert());
        }

        private System.Drawing.Pen _selectionPen;

        public XLassoSelectionTool(ViewManager viewManager)
            : base(viewManager)
        {
            this._selectionPen = this.CreatePenForCurrentColor();
            ActivationToleranceDistanceInPixels = 3.0;
        }

        /// <summary>
        /// Counts as standby in both StandBy and Pressed; only an actual drag makes the tool busy.
        /// </summary>
        public override bool IsStandby
        {
            get { return _state != State.Dragging; }
        }

        public override void Reset()
        {
            base.Reset();
            _state = State.StandBy;
        }

        /// <summary>
        /// Normalizes the rectangle so its origin is the top-left corner and its size is
        /// non-negative. Example: corner (100,50) and mouse (40,80) give size (-60,30), so c0.x
        /// becomes 40 and size.x becomes 60, and the result is origin (40,50) with size (60,30).
        /// </summary>
        private Welnevan.Math.Geometry.Rectangle CurrentSelectionRectangle
        {
            get
            {
                Vect2 c0 = _firstPointCtrl;
                Vect2 size = MouseposCtrl - c0;
                if (size.x < 0)
                {
                    c0.x += size.x;
                    size.x = -size.x;
                }
                if (size.y < 0)
                {
                    c0.y += size.y;
                    size.y = -size.y;
                }

                return new Welnevan.Math.Geometry.Rectangle(c0, size);
            }
        }

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            GDISubtool_OnLeftButtonDown(pMousepos);

            switch (_state)
            {
                case State.StandBy:
                    // A press in Pressed or Dragging changes nothing; only StandBy starts a new
                    // rectangle.
                    _firstPointCtrl = this.DrawingControl.LastMouseposCtrl;
                    _state = State.Pressed;
                    break;
                default:
                    break;
            }
        }

		public override void OnMouseMove(Vect2 mousepos, VisualDrawing.VisualDrawingTool.MouseButtons button)
		{
			GDISubtool_OnMouseMove(mousepos, button);

			switch (_state)
			{
				case State.Pressed:
					// Comparing squared distances avoids a square root. With 3 px the limit is 9:
					// a move of (2,2) gives 8 and stays Pressed, while (3,1) gives 10 and starts
					// dragging.
					double squaredDistance = ActivationToleranceDistanceInPixels * ActivationToleranceDistanceInPixels;
					if (Vect2.SquaredDistance(ref _firstPointCtrl, ref mousepos) > squaredDistance)
					{
						_firstPointCtrl = mousepos;
						_state = State.Dragging;
                    }
                    break;
                case State.Dragging:
                    // Repainting on every move lets DrawFeedback redraw the rectangle at the new
                    // mouse position.
                    DrawingControl.Refresh();
                    break;
            }
        }

		public override void OnLeftButtonUp(Vect2 mousepos)
		{
			GDISubtool_OnLeftButtonUp(mousepos);
            // A release without a drag only returns to StandBy and leaves the selection unchanged.
            if (_state == State.Dragging)
            {
				DoSelect();
			}
            else
            {
                _state = State.StandBy;
            }
        }

        /// <summary>
        /// When objects are found, the existing selection is cleared first unless the selection is
        /// being extended, and then each hit is added. An empty pick clears the whole selection.
        /// The final refresh removes the rectangle from the screen.
        /// </summary>
        private void DoSelect()
        {
            var selected = ViewManager.PickObjects(CurrentSelectionRectangle, EntityFilter, ViewFilter, true).ToArray();

            if (selected.Length > 0)
            {
				DeselectAllIfNoExtendingSelection();
                foreach (var o in selected)
                {
                    SelectObject(o);
                }
            }
            else
            {
                this.DeselectAll();
            }


            _state = State.StandBy;
            this.DrawingControl.Refresh();
        }

		public override void OnMouseEnter()
		{
			GDISubtool_OnMouseEnter();
		}

		public override void OnMouseLeave()
		{
			GDISubtool_OnMouseLeave();
		}

		public override void OnKeyDown(KeyEventArgs e)
		{
			GDISubtool_OnKeyUp(e);
		}

		public override void OnDoubleClick(Vect2 mousepos)
		{
			GDISubtool_OnDoubleClick(mousepos);
		}


		/// <summary>
		/// Draws the selection rectangle while dragging.
		/// </summary>
		public override void DrawFeedback()
		{
            if (_state != State.Dragging)
            {
                return;
            }

            // Draws straight onto the device context, which requires Device to be a
            // GdiDrawingDevice. The Graphics object is disposed once the rectangle is drawn.
            using (Graphics gr = Graphics.FromHdc(((GdiDrawingDevice)this.Device).Hdc))
            {
                System.Drawing.Rectangle rect = CurrentSelectionRectangle.Convert();
                gr.DrawRectangle(this._selectionPen, rect);
            }
        }
    }
}
