/*
 * Connects the move, rotate and mirror buttons of a transformation-tools control to the CAD main
 * tool, each click switching the main tool's selection to the matching transformation tool.
 * Handlers are virtual so a derived controller can change what a click does, and Detach removes
 * the subscriptions made by the constructor.
 */
using System;
using GdiDrawingControl.CadDrawing;

namespace RenviRen.Common.Controls
{
    public class DrawingTransformationToolsUCController
    {
        private DrawingTransformationToolsUC _drawingTransformationToolsUC;

        /// <summary>
        /// Read through the control on every access, so it reflects whatever main tool the control
        /// currently holds.
        /// </summary>
        protected CDMainTool CDMainTool
        {
            get { return _drawingTransformationToolsUC.CDMainTool; }
        }

        public DrawingTransformationToolsUCController(DrawingTransformationToolsUC drawingTransformationToolsUC)
        {
            _drawingTransformationToolsUC = drawingTransformationToolsUC;
            _drawingTransformationToolsUC.rbtnTranMove.Click += new EventHandler(ButtonMove_Click);
            _drawingTransformationToolsUC.rbtnTranRot.Click += new EventHandler(ButtonRotate_Click);
            _drawingTransformationToolsUC.rbtnTranMirror.Click += new EventHandler(ButtonMirror_Click);
        }

        /// <summary>
        /// Each click only sets the selection; no check is made that elements are selected.
        /// </summary>
        protected virtual void ButtonMove_Click(object sender, EventArgs e)
        {
            CDMainTool.UserSelection = CDTools.CDToolMove;
        }

        protected virtual void ButtonRotate_Click(object sender, EventArgs e)
        {
            CDMainTool.UserSelection = CDTools.CDToolRotate;
        }

        protected virtual void ButtonMirror_Click(object sender, EventArgs e)
        {
            CDMainTool.UserSelection = CDTools.CDToolMirror;
        }

        internal void Detach()
        {
            _drawingTransformationToolsUC.rbtnTranMove.Click -= new EventHandler(ButtonMove_Click);
            _drawingTransformationToolsUC.rbtnTranRot.Click -= new EventHandler(ButtonRotate_Click);
            _drawingTransformationToolsUC.rbtnTranMirror.Click -= new EventHandler(ButtonMirror_Click);
        }
    }
}
