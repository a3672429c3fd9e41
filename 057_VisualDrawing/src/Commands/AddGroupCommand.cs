/*
 * Creates a group with a given id over a list of element ids in the drawing, and undo removes the
 * group by that same id.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt;
using Welnevan.Commands;

namespace VisualDrawing.Commands
{
	public class AddGroupCommand : VisualDrawingCommand
	{
		internal const string Name = "Add Group";
		private readonly VisualDrawingDatabase mDrawing;
		private readonly List<Guid> mElements;
		private readonly Guid mGroupId;

		public AddGroupCommand(Guid pGroupId, List<Guid> pElements, VisualDrawingDatabase pDrawing)
		{
			Validator.Check(pGroupId, "pGroupId");
			Validator.Check(pElements, "pElements");
			Validator.Check(pDrawing, "pDrawing");
			// The caller's list is stored as is, not copied, so any later change to it is seen
			// when the command is redone.
			mElements = pElements;
			mDrawing = pDrawing; 
			mGroupId = pGroupId;
		}
		public override Command.Result Execute()
		{
			base.Execute();
			mDrawing.AddGroup(mGroupId, mElements);
			return Success();
		}
		public override void Unexecute()
		{
			base.Unexecute();
			mDrawing.RemoveGroup(mGroupId);
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
