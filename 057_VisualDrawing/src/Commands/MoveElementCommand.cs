/*
 * Moves the hit's top element by a vector as an undoable command. Each Execute takes a fresh clone
 * before moving, and undo sets the element back from that clone.
 */
using Welnevan.AppFwExt;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class MoveElementCommand : VisualDrawingCommand
	{
		internal const string Name = "Move Element";
		private readonly Vect2 mDv;
		private readonly Hit mHit;
		private VisualDrawingElement mCopy;

		public MoveElementCommand(Vect2 pDv, Hit pHit)
		{
			Validator.Check(pHit, "pHit");
			mDv = pDv;
			mHit = pHit;
		}

		public override Command.Result Execute()
		{
			base.Execute();
			mCopy = mHit.Top.Clone();
			mHit.Top.Move(mDv, mHit);
			return Success();
		}
		public override void Unexecute()
		{
			base.Unexecute();
			mHit.Top.Set(mCopy);
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
