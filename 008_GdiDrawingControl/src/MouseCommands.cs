using System;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;

namespace GdiDrawingControl
{
    /// <summary>
    /// Command for a SelectionTool that enters the tool into the transformation state.
    /// </summary>
    public class EnterTransformationStateCommand : Command
    {
        /// <summary>
        /// Initializes an instance of the EnterTransformationStateCommand.
        /// </summary>
        /// <param name="pSelectionTool">SelectionTool object into which the command operates.</param>
        public EnterTransformationStateCommand(SelectionTool pSelectionTool, VisualDrawingDatabase pDrawing)
        {
            mSelectionTool = pSelectionTool;
            mDrawing = pDrawing;
        }

        /// <summary>
        /// Executes the EnterTransformationStateCommand by entering the selection tool into the transformation state.
        /// </summary>
        /// <returns>A command result object.</returns>
        public override Result Execute()
        {
            // the command can only be executed if there are selected drawing elements
            if (mDrawing.SelectedCount > 0)
            {
                // enter the selection tool into the transformation state
                mSelectionTool.State = SelectionTool.SelectionToolStates.TransformationState;
            }

            // Success is returned even when nothing was selected and the state was left unchanged.
            return Success();
        }

        /// <summary>
        /// Undoes the command's effect on the SelectionTool.
        /// </summary>
        public override void Unexecute()
        {
            // Undo does not restore the state held before Execute; it derives it from the current
            // selection count, falling back to the default state when nothing is selected.
            mSelectionTool.State = (mDrawing.SelectedCount > 0) ? SelectionTool.SelectionToolStates.SelectionState : SelectionTool.SelectionToolStates.DefaultState;
        }

        /// <summary>
        /// Returns string representation of the command.
        /// </summary>
        /// <returns>String representation of the command.</returns>
        public override string ToString()
        {
            return Name;
        }

        #region Members
        /// <summary>
        /// Command name.
        /// </summary>
        internal const string Name = "Enter Transformation State";

        /// <summary>
        /// SelectionTool object into which the command operates.
        /// </summary>
        private readonly SelectionTool mSelectionTool;

        /// <summary>
        /// Reference to a VisualDrawingDatabase in which the VisualDrawingElementList mDrawingElement objects of the selection tool are selectable.
        /// </summary>
        private readonly VisualDrawingDatabase mDrawing;
        #endregion
    }

    /// <summary>
    /// Command for a SelectionTool that enters the tool into the selection state from the transformation state.
    /// </summary>
    public class LeaveTransforamtionStateCommand : Command
    {
        /// <summary>
        /// Initializes an instance of the LeaveTransforamtionStateCommand.
        /// </summary>
        /// <param name="pSelectionTool">SelectionTool object into which the command operates.</param>
        public LeaveTransforamtionStateCommand(SelectionTool pSelectionTool, VisualDrawingDatabase pDrawing)
        {
            mSelectionTool = pSelectionTool;
            mDrawing = pDrawing;
        }

        /// <summary>
        /// Executes the LeaveTransformationStateCommand by entering the selection tool into the selection state.
        /// </summary>
        /// <returns>A command result object.</returns>
        public override Result Execute()
        {
            // With an empty selection the tool goes to the default state rather than the selection
            // state.
            mSelectionTool.State = (mDrawing.SelectedCount > 0) ? SelectionTool.SelectionToolStates.SelectionState : SelectionTool.SelectionToolStates.DefaultState;

            return Success();
        }

        /// <summary>
        /// Undoes the command's effect on the SelectionTool.
        /// </summary>
        public override void Unexecute()
        {
            // Undo re-enters the transformation state only if something is still selected at undo
            // time.
            mSelectionTool.State = (mDrawing.SelectedCount > 0) ? SelectionTool.SelectionToolStates.TransformationState : SelectionTool.SelectionToolStates.DefaultState;
        }

        /// <summary>
        /// Returns string representation of the command.
        /// </summary>
        /// <returns>String representation of the command.</returns>
        public override string ToString()
        {
            return Name;
        }

        #region Members
        /// <summary>
        /// Command name.
        /// </summary>
        internal const string Name = "Leave Transformation State";

        /// <summary>
        /// SelectionTool object into which the command operates.
        /// </summary>
        private readonly SelectionTool mSelectionTool;

        /// <summary>
        /// Reference to a VisualDrawingDatabase in which the VisualDrawingElementList mDrawingElement objects of the selection tool are selectable.
        /// </summary>
        private readonly VisualDrawingDatabase mDrawing;
        #endregion
    }

    /// <summary>
    /// Command class that moves the logical origin of a GDI user control.
    /// </summary>
    public class MoveLocalOriginCommand : Command
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pOffset">Offset by which to move the local origin of the GDI user control (in logical units).</param>
        public MoveLocalOriginCommand(GdiUserControl pControl, Vect2 pOffset)
        {
            mControl = pControl;
            mOffset = pOffset;
        } 
        #endregion

        #region Command
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns>A value of enum type Result.</returns>
        public override Result Execute()
        {
            // Execute and Unexecute are exact inverses only while nothing else changes LocalOrigin
            // between them, since the offset is added and subtracted rather than the old origin
            // being stored.
            mControl.LocalOrigin += mOffset;

            return Success();
        }

        /// <summary>
        /// Unexecute the command.
        /// </summary>
        public override void Unexecute()
        {
            mControl.LocalOrigin -= mOffset;
        } 
        #endregion
        
        #region Members
        /// <summary>
        /// GDI user control reference.
        /// </summary>
        private readonly GdiUserControl mControl;

        /// <summary>
        /// Offset by which to move the local origin of the GDI user control (given in logical units).
        /// </summary>
        private readonly Vect2 mOffset;
        #endregion
    }
}
