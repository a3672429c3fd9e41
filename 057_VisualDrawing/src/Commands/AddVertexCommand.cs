/*
 * Inserts a vertex at a hit position into either a poly curve or a shape, depending on which
 * constructor was used. The field that is not set stays null and selects the branch. Each Execute
 * clones the hit's top element first, and undo restores the target from that clone with Set
 * instead of deleting the vertex.
 */
using Welnevan.AppFwExt;
using Welnevan.Commands;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class AddVertexCommand : VisualDrawingCommand
	{
		internal const string Name = "Add Vertex";
		private readonly VisualPolyCurve mPolyCurve;
		private readonly VisualShape mShape;
		private VisualDrawingElement mCopy;
		private readonly Hit mHit;

		/// <summary>
		/// The hit itself is not checked here.
		/// </summary>
		public AddVertexCommand(Hit pHit, VisualPolyCurve pPolyCurve)
		{
			Validator.Check(pPolyCurve, "pPolyCurve");
			mHit = pHit;
			mPolyCurve = pPolyCurve;
			mShape = null;
		}

		public AddVertexCommand(Hit pHit, VisualShape pShape)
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
				mPolyCurve.AddVertex(mHit);
			else
				mShape.AddVertex(mHit);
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
