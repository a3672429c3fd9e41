/*
 * Adds one element to a drawing database as an undoable command and can also select it. Before the
 * first run, FirstExecuteCore records whether the element's layer was missing. ExecuteCore then
 * either adds the element alone or creates the layer along with it. Unexecute removes the element
 * and, only when this command brought the layer in, removes that layer again if it is empty.
 */
using System;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class AddElementCommand : VisualDrawingCommand
	{
		#region Data Members
		internal const string Name = "Add Element";
		protected readonly VisualDrawingDatabase _drawing;
		#endregion Data Members

		#region Properties
		public VisualDrawingElement ElementToAdd { get; private set; }
		public bool SelectIt { get; protected set; }
		public bool AddLayerToo { get; protected set; }
		#endregion

		#region Construction and Destruction
		public AddElementCommand(VisualDrawingElement elementToAdd, VisualDrawingDatabase drawing, bool selectIt = false)
		{
			if (elementToAdd == null)
			{
				throw new ArgumentNullException("elementToAdd", "Cannot add a null element to a Visual Drawing Database.");
			}
			if (drawing == null)
			{
				throw new ArgumentNullException("drawing", "Cannot perform Add Element Command without a valid Visual Drawing Database.");
			}
			ElementToAdd = elementToAdd;
			_drawing = drawing;
			SelectIt = selectIt;
		}
		#endregion

		#region Command Members
		protected override bool FirstExecuteCore()
		{
			// This is checked before the element is added, because once it has been added the
			// layer would already exist.
			AddLayerToo = !_drawing.ContainsLayer(ElementToAdd.LayerId);
			return base.FirstExecuteCore();
		}
		protected override bool ExecuteCore()
		{
			// If the base declines, the drawing is left untouched and no selection is made.
			if (!base.ExecuteCore())
				return false;

			if (AddLayerToo)
				_drawing.AddElementAndCreateLayer(ElementToAdd);
			else
				_drawing.AddElement(ElementToAdd);
			if (SelectIt)
				_drawing.SelectElement(ElementToAdd.Id, true);
			return true;
		}

		public override void Unexecute()
		{
			base.Unexecute();
			_drawing.RemoveElement(ElementToAdd);
			// A layer that existed before the command is never removed here, even if removing the
			// element leaves it empty.
			if (AddLayerToo)
				_drawing.RemoveLayerIfEmpty(ElementToAdd.LayerId);
		}
		#endregion Command Members

		#region Methods
		public override string ToString()
		{
			return Name;
		}
		#endregion Methods
	}
}
