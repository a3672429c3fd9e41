/*
 * Removes a layer as an undoable command. Its elements are either removed along with it or moved
 * onto a destination layer. Execute first snapshots the layer's elements into a new list. An empty
 * destination id selects the first mode, and the one-id constructor always leaves the destination
 * as Guid.Empty. Undo either re-adds each saved element with its layer id set back, or moves each
 * one back onto the removed layer's id.
 */
using System;
using Welnevan.AppFwExt;
using Welnevan.Commands;

namespace VisualDrawing.Commands
{
	public class RemoveLayerCommand : VisualDrawingCommand
	{
		internal const string Name = "Remove Layer";
		private readonly VisualDrawingDatabase mDrawing;
		private readonly Guid mDeletedLayerId;
		/// <summary>
		/// When the one-id constructor leaves this unset, it defaults to Guid.Empty.
		/// </summary>
		private readonly Guid mDestLayerId;
		private VisualDrawingElementList mElements;

		public RemoveLayerCommand(Guid pLayerId, VisualDrawingDatabase pDrawing)
		{
			Validator.Check(pLayerId, "pLayerId");
			Validator.Check(pDrawing, "pDrawing");
			mDeletedLayerId = pLayerId;
			mDrawing = pDrawing;
			mElements = null;
		}

		public RemoveLayerCommand(Guid pLayerId, Guid pDestLayerId, VisualDrawingDatabase pDrawing)
		{
			Validator.Check(pLayerId, "pLayerId");
			Validator.Check(pDrawing, "pDrawing");
			mDeletedLayerId = pLayerId;
			mDestLayerId = pDestLayerId;
			mDrawing = pDrawing;
			mElements = null;
		}

		public override Command.Result Execute()
		{
			base.Execute();
			mElements = new VisualDrawingElementList(mDrawing.GetElementsFromLayer(mDeletedLayerId));
			// Passing Guid.Empty as the destination to the second constructor behaves the same as
			// the one-id constructor.
			if (mDestLayerId == Guid.Empty)
				mDrawing.RemoveLayer(mDeletedLayerId);
			else 
				mDrawing.RemoveLayer(mDeletedLayerId, mDestLayerId);
			return Success();
		}

		public override void Unexecute()
		{
			base.Unexecute();
			if (mDestLayerId == Guid.Empty)
			{
				foreach (var ve in mElements)
				{
					// The layer id is set back on each saved element before it is re-added, so it
					// lands on the removed layer's id.
					ve.SetLayerId(mDeletedLayerId);
					mDrawing.AddElement(ve);
				}
			}
			else
			{
				foreach (var ve in mElements)
					mDrawing.MoveOntoLayers(ve.Id, mDeletedLayerId);
			}
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
