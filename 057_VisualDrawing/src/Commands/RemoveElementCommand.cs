/*
 * Removes an element by id as an undoable command. If the element is grouped, its whole group and
 * the group's elements are removed instead. If the id is absent when Execute runs, nothing is
 * removed and mElement stays null, so undo then returns at once. The element's selection state is
 * captured in the constructor and restored on undo, but only for an ungrouped element.
 */
using System;
using Welnevan.Commands;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
	public class RemoveElementCommand : VisualDrawingCommand
	{
		#region Data Members
		internal const string Name = "Remove Elements";
		private readonly VisualDrawingDatabase mDrawing;
		private VisualDrawingElement mElement;
		private VisualDrawingGroup mDeletedGroup;
		private readonly bool _wasSelected;
		#endregion Data Members

		#region Properties
		/// <summary>
		/// This returns the element captured during Execute when there is one. Otherwise it looks
		/// the id up in the drawing live and returns null if the id is absent.
		/// </summary>
		public VisualDrawingElement ElementToRemove
		{
			get
			{
				VisualDrawingElement result = mElement;
				if (result == null)
				{
					if (!mDrawing.Contains(ElementIdToRemove))
						return null;
					result = mDrawing[ElementIdToRemove];
				}
				return result;
			}
		}
		public Guid ElementIdToRemove { get; private set; }
		#endregion Properties

		#region Construction and Destruction
		public RemoveElementCommand(Guid pElementIdToRemove, VisualDrawingDatabase pDrawing)
		{
			// An empty id is rejected, although the exception thrown is ArgumentNullException.
			if (pElementIdToRemove == Guid.Empty)
			{
				throw new ArgumentNullException("pElementIdToRemove", "Cannot remove an element without a valid ID from a Visual Drawing Database.");
			}
			if (pDrawing == null)
			{
				throw new ArgumentNullException("pDrawing", "Cannot perform Remove Elements Command without a valid Visual Drawing Database.");
			}
			ElementIdToRemove = pElementIdToRemove;
			mDrawing = pDrawing;
			// Selection is read when the command is built, not when it executes, so a selection
			// change in between is not reflected on undo.
			_wasSelected = mDrawing.IsElementSelected(pElementIdToRemove);
		}
		#endregion Construction and Destruction

		#region Command Members
		public override Command.Result Execute()
		{
			base.Execute();
			if (mDrawing.Contains(ElementIdToRemove))
			{
				mElement = mDrawing[ElementIdToRemove];
				if (mElement.IsGrouped)
				{
					// The group is shallow-copied before it is removed, so undo has its id and
					// contents to re-add.
					mDeletedGroup = (VisualDrawingGroup)mDrawing.Groups[mElement.GroupId].ShallowCopy();
					mDrawing.RemoveGroupWithElements(mElement.GroupId);
				}
				else
				{
					mDrawing.RemoveElement(mElement.Id);
				}
			}
			return Success();
		}

		public override void Unexecute()
		{
			base.Unexecute();
			if (mElement == null)
				return;
			if (mElement.IsGrouped)
			{
				// In the grouped branch the group is restored but the selection is not.
				mDrawing.AddGroup(mDeletedGroup.Id, mDeletedGroup);
			}
			else
			{
				mDrawing.AddElement(mElement);
				if (_wasSelected)
				{
					mDrawing.SelectElement(mElement.Id, true);
				}
			}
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
