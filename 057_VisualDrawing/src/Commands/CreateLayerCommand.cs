/*
 * Creates a layer as an undoable command. The layer is either empty or built from given elements
 * that are moved onto it. The element constructors record each element's current layer in a list
 * parallel to the element ids, at the same index. Undo moves each element back to its recorded
 * layer and then removes the new layer.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt;
using Welnevan.Commands;

namespace VisualDrawing.Commands
{
	public class CreateLayerCommand : VisualDrawingCommand
	{
		internal const string Name = "Create Layer";
		private readonly VisualDrawingDatabase mDrawing;
		private readonly Guid mLayerId;
		private readonly List<Guid> mElements;
		private readonly List<Guid> mElementLayerIds;
		public CreateLayerCommand(Guid pLayerId, VisualDrawingDatabase pDrawing)
		{
			Validator.Check(pLayerId, "pLayerId");
			Validator.Check(pDrawing, "pDrawing");
			mLayerId = pLayerId;
			mDrawing = pDrawing;
			mElements = null;
		}
		/// <summary>
		/// This chains to the empty-layer constructor, then replaces its null element list with a
		/// single id.
		/// </summary>
		public CreateLayerCommand(Guid pLayerId, Guid pElement, VisualDrawingDatabase pDrawing)
			: this(pLayerId, pDrawing)
		{
			Validator.Check(pLayerId, "pLayerId");
			Validator.Check(pElement, "pElement");
			Validator.Check(pDrawing, "pDrawing");
			mElements = new List<Guid>() { pElement };
			// The old layer is read at construction time, so the element must already be in the
			// drawing, and a layer change made before Execute is not captured.
			mElementLayerIds = new List<Guid>() { pDrawing[pElement].LayerId };
		}
		public CreateLayerCommand(Guid pLayerId, List<Guid> pElements, VisualDrawingDatabase pDrawing)
			: this(pLayerId, pDrawing)
		{
			Validator.Check(pLayerId, "pLayerId");
			Validator.Check(pElements, "pElements");
			Validator.Check(pDrawing, "pDrawing");
			// Copying protects the command from later changes to the caller's list; the two lists
			// stay index-aligned because both are filled from the same sequence.
			mElements = new List<Guid>();
			foreach (Guid i in pElements)
			{
				mElements.Add(i);
			}
			mElementLayerIds = new List<Guid>();
			foreach (Guid i in pElements)
			{
				mElementLayerIds.Add(pDrawing[i].LayerId);
			}
		}
		public override Command.Result Execute()
		{
			base.Execute();
			// A null element list marks the empty-layer constructor.
			if (mElements == null)
				mDrawing.CreateEmptyLayer(mLayerId);
			else
				mDrawing.CreateLayer(mLayerId, mElements);
			return Success();
		}

		public override void Unexecute()
		{
			base.Unexecute();
			if (mElements == null)
				mDrawing.RemoveLayer(mLayerId);
			else
			{
				// Elements go back to their former layers first, so the new layer is empty by the
				// time it is removed.
				for (int i = 0; i < mElements.Count; i++)
					mDrawing.MoveOntoLayers(mElements[i], mElementLayerIds[i]);
				mDrawing.RemoveLayer(mLayerId);
			}
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
