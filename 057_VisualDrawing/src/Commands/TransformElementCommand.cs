/*
 * Applies a 3x3 matrix transform to an element as an undoable command. The clone used for undo is
 * taken once, in the constructor, so undo always restores the state from when the command was
 * built.
 */
using Welnevan.AppFwExt;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class TransformElementCommand : VisualDrawingCommand
	{
		internal const string Name = "Transform Element";
		private readonly VisualDrawingElement mSavedElement;
		private Matrix3x3 mTransform;

		public VisualDrawingElement Element { get; private set; }

		public TransformElementCommand(Matrix3x3 pTransform, VisualDrawingElement pElement)
		{
			Validator.Check(pTransform, "pTransform");
			Validator.Check(pElement, "pElement");
			Element = pElement;
			mSavedElement = pElement.Clone();
			mTransform = pTransform;
		}
		public override Command.Result Execute()
		{
			base.Execute();
			// The matrix is passed by ref from a non-readonly field, so any change the callee
			// makes to it carries into the next redo.
			Element.ExecuteTransform(ref mTransform);
			return Success();
		}
		public override void Unexecute()
		{
			base.Unexecute();
			Element.Set(mSavedElement);
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
