/*
 * Base for interactive CAD drawing tools that take over a GdiUserControl from the main selection
 * tool and later hand it back. Activate must run first. It stores the selection tool and the start
 * point, copies the selection tool's snap settings, layer and drawing priority, makes this the
 * control's only tool, and then calls OnActivate. The resource properties forward to
 * _selectionTool, so they need Activate to have set it. A right click opens an
 * AdvancedPositioningDialog near the cursor, and on OK the typed point goes to HandleButtonDown as
 * if it had been clicked. Terminate reactivates the selection tool on the same control.
 */
using System;
using Welnevan.AppFwExt;
using VisualDrawing;
using VisualDrawing.Graphics;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using System.Drawing;
using System.Windows.Forms;

namespace GdiDrawingControl.CadDrawing
    {
    public abstract class CadDrawingTool : GdiDrawingTool
        {
        protected CDTools _type;
        protected string _name;
        protected CDMainTool _selectionTool;
        protected Vect2 _firstPoint;
        /// <summary>
        /// Set equal to _firstPoint in Activate and passed to the positioning dialog as the
        /// previous point.
        /// </summary>
        protected Vect2 _prevPoint;
        protected Guid _layer;
        protected int _drawingPriority;


        public string Name
            {
            get { return _name; }
            set { _name = value; }
            }

        public CDTools Type
            {
            get { return _type; }
            }

        public Guid Layer
            {
            get { return _layer; }
            set { _layer = value; }
            }

        public int DrawingPriority
            {
            get { return _drawingPriority; }
            set { _drawingPriority = value; }
            }

        public VisualGraphicsResource LineRsc
            {
            get { return _selectionTool.LineRsc; }
            }

        public VisualGraphicsResource PolylineRsc
            {
            get { return _selectionTool.PolylineRsc; }
            }

        public VisualGraphicsResource PolygonRsc
            {
            get { return _selectionTool.PolygonRsc; }
            }

        public VisualGraphicsResource FeedbackLightRsc
            {
            get { return _selectionTool.FeedbackLightRsc; }
            }

        public VisualGraphicsResource FeedbackStrongRsc
            {
            get { return _selectionTool.FeedbackStrongRsc; }
            }

        public VisualGraphicsResource FeedbackDottedRsc
            {
            get { return _selectionTool.FeedbackDottedRsc; }
            }

        /// <summary>
        /// When false, OnRightButtonDown still runs the base right-click handling but skips the
        /// positioning dialog.
        /// </summary>
        protected bool _rightClickEnabled = true;

        protected CadDrawingTool(VisualDrawingTool.ApplicationExecute appExec)
            : base(appExec)
            {
            }

        protected virtual void Terminate()
            {
            _selectionTool.Activate(GdiDrawingControl);
            }

        /// <summary>
        /// Supplies the point that right-click positioning starts from. By default this is the
        /// current mouse position in world coordinates, and derived tools can override it.
        /// </summary>
        protected virtual Vect2 CalculateActualPoint()
            {
            return ActualMouseposWorld;
            }

        /// <summary>
        /// Converts mousePos from control to screen coordinates, 10 pixels to the right, then moves
        /// the dialog up or left so it ends inside the primary screen's working area. Example:
        /// working-area bottom 1040, dialog height 300 and loc.Y 900 give loc.Y = 740.
        /// </summary>
        protected Point GetLocation(Vect2 mousePos, Form dlg)
            {
            int offset = 10;
            Point loc = GdiDrawingControl.PointToScreen(new Point((int)mousePos.x + offset, (int)mousePos.y));
            // If part of window is beyond screen boundaries, move it into screen
            if (loc.Y + dlg.Height > Screen.PrimaryScreen.WorkingArea.Bottom)
            	loc.Y = Screen.PrimaryScreen.WorkingArea.Bottom - dlg.Height;
            if (loc.X + dlg.Width > Screen.PrimaryScreen.WorkingArea.Right)
                loc.X = Screen.PrimaryScreen.WorkingArea.Right - dlg.Width;

            return loc;
            }

        public override void OnRightButtonDown(Vect2 pMousepos)
            {
            base.OnRightButtonDown(pMousepos);
            if (_rightClickEnabled)
                {
                HandleRightButtonDown(CalculateActualPoint());
                }
            }

        /// <summary>
        /// Selection marks are drawn after the base feedback, so they are drawn last.
        /// </summary>
        public override void DrawFeedback()
            {
            base.DrawFeedback();
            SelectionMarks.DrawSelectionMarks(mDrawing, Device);
            }

        /// <summary>
        /// Hook that runs at the end of Activate, after the layer, priority, snap settings and
        /// points are all set. It does nothing here.
        /// </summary>
        internal virtual void OnActivate()
            {
            }

        /// <summary>
        /// Receives a point to act on, for example the one confirmed in the positioning dialog. It
        /// does nothing here.
        /// </summary>
        internal virtual void HandleButtonDown(Vect2 point)
            {
            }

        protected virtual void HandleRightButtonDown(Vect2 point)
            {
            AdvancedPositioningDialog dlg = new AdvancedPositioningDialog(_prevPoint, point, this);
            dlg.Location = GetLocation(mControl.LastMouseposCtrl, dlg);

            if (dlg.ShowDialog() == DialogResult.OK)
                {
                HandleButtonDown(dlg.Point);
                }
            }

        internal void Activate(IDrawingControl control, CDMainTool selectionTool, Vect2 firstPoint)
            {
            _selectionTool = selectionTool;
            // Both points start at the activation point, so the dialog's first reference point is
            // where the tool began.
            _firstPoint = _prevPoint = firstPoint;            

            mIsSnapEnabled = _selectionTool.IsSnapEnabled;
            mShowSnapFeedback = _selectionTool.ShowSnapFeedback;
            mSnapToGrid = _selectionTool.SnapToGrid;

            control.SetOneTool(this);

            _layer = selectionTool.Layer;
            _drawingPriority = selectionTool.DrawingPriority;

            // Runs last so that overrides see a fully set-up tool that is already installed on the
            // control.
            OnActivate();
            }

        /// <summary>
        /// Returns _name, which is null until Name is set.
        /// </summary>
        public override string ToString()
            {
            return _name;
            }
        }
    }
