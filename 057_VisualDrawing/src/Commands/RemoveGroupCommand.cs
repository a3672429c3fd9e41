/*
 * Removes a group by id as an undoable command. It keeps a shallow copy of the group, taken just
 * before removal, which undo re-adds under the same id.
 */
using System;
using Welnevan.AppFwExt;
using Welnevan.Commands;

namespace VisualDrawing.Commands
{
	public class RemoveGroupCommand : VisualDrawingCommand
	{
		internal const string Name = "Remove Group";
		private readonly VisualDrawingDatabase mDrawing;
		private readonly Guid mGroupId;
		private VisualDrawingGroup mDeletedGroup;

		public RemoveGroupCommand(Guid pGroupId, VisualDrawingDatabase pDrawing)
		{
			Validator.Check(pGroupId, "pGroupId");
			Validator.Check(pDrawing, "pDrawing");
			mGroupId = pGroupId;
			mDrawing = pDrawing;
		}

		public override Command.Result Execute()
		{
			base.Execute();
			// The group must be present in Groups when Execute runs, because the lookup happens
			// before removal.
			mDeletedGroup = (VisualDrawingGroup)mDrawing.Groups[mGroupId].ShallowCopy();
			mDrawing.RemoveGroup(mGroupId);
			return Success();
		}

		public override void Unexecute()
		{
			base.Unexecute();
			mDrawing.AddGroup(mGroupId, mDeletedGroup);
		}
		public override string ToString()
		{
			return Name;
		}
	}
}
