/*
 * Wires the buttons of a drawing-tools user control to the CAD drawing's main tool and to the
 * application's command stack. The constructor subscribes one handler per button and Detach
 * removes the same set, so each Detach call should pair with one construction. Selecting, line,
 * polygon and arc changes all go through SetMainTools, which maps the checked radio buttons to the
 * main tool's selection and arc flag. Delete, cut, constraint and grid-snap buttons act directly
 * on the main tool or on the current drawing selection.
 */
using System;
using System.Linq;
using Welnevan.Commands;
using static VisualDrawing.VisualDrawingTool;
using VisualDrawing.Elements;
using GdiDrawingControl.CadDrawing;

namespace RenviRen.Common.Controls
{
    public class DrawingToolsUCController
    {
        /// <summary>
        /// The control whose buttons are wired; both the main tool and the content application are
        /// read through it on each access rather than cached.
        /// </summary>
        private readonly DrawingToolsUC _drawingTools;

        protected CDMainTool CDMainTool
        {
            get { return _drawingTools.CDMainTool; }
        }

        protected ContentApplication ContentApp
        {
            get { return _drawingTools.ContentApplication; }
        }

        public DrawingToolsUCController(DrawingToolsUC drawingTools)
        {
            _drawingTools = drawingTools;
            _drawingTools.rbtnSelect.CheckedChanged += new EventHandler(ButtonSelect_CheckedChanged);
            _drawingTools.pbtnDelete.Click += new EventHandler(ButtonDelete_Click);
            _drawingTools.pbtnCut.Click += new EventHandler(ButtonCut_Click);
            _drawingTools.rbtnLine.CheckedChanged += new EventHandler(ButtonLine_CheckedChanged);
            _drawingTools.rbtnPolygon.CheckedChanged += new EventHandler(ButtonPolygon_CheckedChanged);
            _drawingTools.rbtnArc.CheckedChanged += new EventHandler(ButtonArc_CheckedChanged);
            _drawingTools.pbtnPerpendicularTool.Click += new EventHandler(ButtonPerpendicularTool_Click);
            _drawingTools.pbtnParallelTool.Click += new EventHandler(ButtonParallelTool_Click);
            _drawingTools.rbtnGridSnap.CheckedChanged += new EventHandler(ButtonGridSnap_CheckedChanged);
        }

        /// <summary>
        /// If none of select, line or polygon is checked, UserSelection keeps whatever value it
        /// had.
        /// </summary>
        private void SetMainTools()
        {
            // set the selected main tool
            var rbtnSelect = _drawingTools.rbtnSelect;
            var rbtnLine = _drawingTools.rbtnLine;
            var rbtnPolygon = _drawingTools.rbtnPolygon;
            if (rbtnSelect.Checked)
                CDMainTool.UserSelection = CDTools.CDToolNone;
            else if (rbtnLine.Checked)
                CDMainTool.UserSelection = CDTools.CDToolLine;
            else if (rbtnPolygon.Checked)
                CDMainTool.UserSelection = CDTools.CDToolPolygon;

            // set the arc tool setting
            var rbtnArc = _drawingTools.rbtnArc;
            CDMainTool.EnableArc = rbtnArc.Checked;

            // enable/disable the perpendicular and parallel tool, depending on the main tool
            var pbtnParallelTool = (System.Windows.Forms.Control)_drawingTools.pbtnParallelTool;
            // Reads UserSelection after it was set above, so both constraint buttons are enabled
            // only while the line or polygon tool is the current selection.
            pbtnParallelTool.Enabled = ((CDMainTool.UserSelection == CDTools.CDToolLine) || (CDMainTool.UserSelection == CDTools.CDToolPolygon));

            var pbtnPerpendicularTool = (System.Windows.Forms.Control)_drawingTools.pbtnPerpendicularTool;
            pbtnPerpendicularTool.Enabled = ((CDMainTool.UserSelection == CDTools.CDToolLine) || (CDMainTool.UserSelection == CDTools.CDToolPolygon));
        }

        /// <summary>
        /// Handed to the CAD utilities as an ApplicationExecute delegate, so any command they run
        /// through it lands on the content application's command stack.
        /// </summary>
        private void Execute(Command cmd)
        {
            ContentApp.CommandStack.Execute(cmd);
        }

        protected void ButtonSelect_CheckedChanged(object sender, EventArgs e)
        {
            SetMainTools();
        }

        protected void ButtonDelete_Click(object sender, EventArgs e)
        {
            // The refresh afterwards is needed so the removed elements disappear from the control.
            CDMainTool.DeleteElements();
            ContentApp.GdiControl.Refresh();
        }

        protected void ButtonCut_Click(object sender, EventArgs e)
        {
            // The copy is indexed below by position, so the checks rely on its order matching
            // SelectedCount.
            var selectedElements = ContentApp.GdiControl.Drawing.SelectedElementsCopy;
            var selCount = ContentApp.GdiControl.Drawing.SelectedCount;
            // Two lines intersect each other; a line with a shape (either order) is extended or
            // split by the polygon; any other selection made only of lines switches to the
            // interactive cut tool. For an empty selection, All returns true, so the cut tool is
            // chosen.
            if (selCount == 2 && selectedElements[0] is VisualLine && selectedElements[1] is VisualLine)
                CadDrawingUtils.IntersectTwoLines(new ApplicationExecute(Execute), ContentApp.GdiControl.Drawing);
            else if ((selCount == 2) && (((selectedElements[0] is VisualLine) && (selectedElements[1] is VisualShape)) || ((selectedElements[0] is VisualShape) && (selectedElements[1] is VisualLine))))
                CadDrawingUtils.ExtendOrSplitLineByPolygon(new ApplicationExecute(Execute), ContentApp.GdiControl.Drawing);
            else if (selectedElements.All(element => element is VisualLine))
                CDMainTool.UserSelection = CDTools.CDToolCut;
            ContentApp.GdiControl.Refresh();
        }

        protected void ButtonLine_CheckedChanged(object sender, EventArgs e)
        {
            SetMainTools();
        }

        protected void ButtonPolygon_CheckedChanged(object sender, EventArgs e)
        {
            SetMainTools();
        }

        protected void ButtonArc_CheckedChanged(object sender, EventArgs e)
        {
            SetMainTools();
        }

        protected void ButtonPerpendicularTool_Click(object sender, EventArgs e)
        {
            // Only acts when the active tool is a constraint tool; otherwise the click does
            // nothing, which matches SetMainTools enabling these buttons just for the line and
            // polygon tools.
            var constraintTool = CDMainTool.ActiveTool as CDConstraintTool;
            if (constraintTool != null)
            {
                constraintTool.CurrentConstraint = CDConstraintTool.Constraint.Perpendicular;
                // Resetting the state restarts the constraint input from its first point.
                constraintTool.CurrentState = CDConstraintTool.State.WaitForStartPoint;
            }
        }

        protected void ButtonParallelTool_Click(object sender, EventArgs e)
        {
            var constraintTool = (CDMainTool != null ? CDMainTool.ActiveTool : null) as CDConstraintTool;
            if (constraintTool != null)
            {
                constraintTool.CurrentConstraint = CDConstraintTool.Constraint.Parallel;
                constraintTool.CurrentState = CDConstraintTool.State.WaitForStartPoint;
            }
        }

        /// <summary>
        /// Set grid snap for CadDrawing main tool
        /// </summary>
        protected void ButtonGridSnap_CheckedChanged(object sender, EventArgs e)
        {
            // ButtonGridSnap
            if (CDMainTool != null)
                CDMainTool.SnapToGrid = _drawingTools.rbtnGridSnap.Checked;
        }

        /// <summary>
        /// Removing with a new EventHandler works because delegates compare equal by target and
        /// method, so each line undoes its matching subscription from the constructor.
        /// </summary>
        internal void Detach()
        {
            _drawingTools.rbtnSelect.CheckedChanged -= new EventHandler(ButtonSelect_CheckedChanged);
            _drawingTools.pbtnDelete.Click -= new EventHandler(ButtonDelete_Click);
            _drawingTools.pbtnCut.Click -= new EventHandler(ButtonCut_Click);
            _drawingTools.rbtnLine.CheckedChanged -= new EventHandler(ButtonLine_CheckedChanged);
            _drawingTools.rbtnPolygon.CheckedChanged -= new EventHandler(ButtonPolygon_CheckedChanged);
            _drawingTools.rbtnArc.CheckedChanged -= new EventHandler(ButtonArc_CheckedChanged);
            _drawingTools.pbtnPerpendicularTool.Click -= new EventHandler(ButtonPerpendicularTool_Click);
            _drawingTools.pbtnParallelTool.Click -= new EventHandler(ButtonParallelTool_Click);
            _drawingTools.rbtnGridSnap.CheckedChanged -= new EventHandler(ButtonGridSnap_CheckedChanged);
        }
    }
}
