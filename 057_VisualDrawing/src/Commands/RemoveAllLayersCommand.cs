/*
 * Undoable command that removes every layer from a drawing database and restores the layers by id
 * on undo. The first Execute records AllLayerIds, and redo reuses that list. Unexecute recreates
 * the missing ids as empty layers. Only ids are stored, so restored layers come back without their
 * contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;

namespace VisualDrawing.Commands
{
    public class RemoveAllLayersCommand : Command
    {
        private readonly VisualDrawingDatabase mDrawing;
        
        public RemoveAllLayersCommand(VisualDrawingDatabase pDrawing)
            : this(pDrawing, false)
        {
        }
        
        private bool mIsFirstExecute = true;
        private readonly List<Guid> mLayers = new List<Guid>();

        public RemoveAllLayersCommand(VisualDrawingDatabase pDrawing, bool pIsSilent)
            : base(pIsSilent, null, null)
        {
            mDrawing = pDrawing;
        }

        // --- Command Overrides ---------------------------------------------

        public override Result Execute()
        {
            // Capturing ids only once keeps a redo from recording each id twice.
            if (mIsFirstExecute)
            {
                mLayers.AddRange(mDrawing.AllLayerIds);
                mIsFirstExecute = false;
            }
            
            mDrawing.RemoveAllLayers();
            
            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();
            
            // Ids the database already contains are skipped, so no layer is created twice.
            foreach (Guid layer in mLayers.Where(layer => !mDrawing.ContainsLayer(layer)))
            {
                mDrawing.CreateEmptyLayer(layer);
            }
        }
        
    }
}
