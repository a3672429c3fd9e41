/*
 * Undoable command that empties a drawing database of its elements and puts them back on undo. The
 * first Execute copies the database's elements into a list before removing them all. Later
 * Executes (redo) reuse that same list. Unexecute runs the base undo, then re-adds the saved
 * elements.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
    public class ClearDrawingCommand : Command
    {
        private readonly VisualDrawingDatabase mDrawing;
        
        public ClearDrawingCommand(VisualDrawingDatabase pDrawing)
            : this(pDrawing, false)
        {
        }
        
        private bool mIsFirstExecute = true;
        private readonly List<VisualDrawingElement> mElements = new List<VisualDrawingElement>();

        public ClearDrawingCommand(VisualDrawingDatabase pDrawing, bool pIsSilent)
            : base(pIsSilent, null, null)
        {
            mDrawing = pDrawing;
        }

        // --- Command Overrides ---------------------------------------------

        public override Result Execute()
        {
            // The flag stops a redo from appending the elements a second time, which would make a
            // later undo add duplicates.
            if (mIsFirstExecute)
            {
                mElements.AddRange(mDrawing);
                mIsFirstExecute = false;
            }
            
            mDrawing.RemoveAllElements();
            
            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();
            
            mDrawing.AddElements(mElements);
        }
        
        
    }
}
