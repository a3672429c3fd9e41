/*
 * Removes the vertex at a hit position from either a poly curve or a shape, depending on which
 * constructor was used. The field that is not set stays null and selects the branch. Each Execute
 * clones the hit's top element first, and undo restores the target from that clone with Set rather
 * than re-inserting the vertex.
 */
using Welnevan.AppFwExt;
using Welnevan.Commands;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class RemoveVertexCommand : VisualDrawingCommand
	{
		internal const string Name = "Remove Vertex";
		private readonly VisualPolyCurve mPolyCurve;
		private readonly VisualShape mShape;
		private VisualDrawingElement mCopy;
		private readonly Hit mHit;

		public RemoveVertexCommand(Hit pHit, VisualPolyCurve pPolyCurve)
		{
			Validator.Check(pPolyCurve, "pPolyCurve");
			mHit = pHit;
			mPolyCurve = pPolyCurve;
			mShape = null;
		}
		public RemoveVertexCommand(Hit pHit, VisualShape pShape)
		{
			Validator.Check(pShape, "pShape");
			mHit = pHit;
			mShape = pShape;
			mPolyCurve = null;
		}
		public override Command.Result Execute()
		{
			base.Execute();
			// Undo casts this clone to the target's type, so the hit's top element must be the
			// same poly curve or shape that was passed in.
			mCopy = mHit.Top.Clone();
			if (mPolyCurve != null)
				mPolyCurve.RemoveVertex(mHit);
			else
				mShape.RemoveVertex(mHit);
			return Success();
		}

		public override void Unexecute()
		{
			base.Unexecute();
			if (mPolyCurve != null)
				mPolyCurve.Set((VisualPolyCurve)mCopy);
			else
				mShape.Set((VisualShape)mCopy);
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
