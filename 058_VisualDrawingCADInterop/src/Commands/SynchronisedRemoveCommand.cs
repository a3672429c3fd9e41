/*
 * Removes one DXF entity and its drawing element together as an undoable step, wrapping a
 * RemoveElementCommand. The entity is either looked up from the element ID or passed in. The
 * removal is done by a DxfEntityCollection remove action run through the invoker, and the entity's
 * selection state is restored on undo.
 */
using Welnevan.Commands;
using VisualDrawing.Commands;
using WW.Cad.Model.Entities;
using Entity = WW.Cad.Model.Entities.DxfEntity;

namespace VisualDrawing.CADInterop.Commands
{
	public class SynchronisedRemoveCommand : SynchronisedCommandWrapper<RemoveElementCommand>
	{
		private DxfEntityCollection.Actions.Remove _dxfRemoveAction;
		private bool _wasSelected;

		public Entity EntityToRemove
		{
			get;
			private set;
		}

		public SynchronisedRemoveCommand(DxfSynchronizer synchronizer, System.Guid elementIdToRemove)
			: base(synchronizer, new RemoveElementCommand(elementIdToRemove, synchronizer.DrawingDatabase))
		{
			Entity entityToDelete;
			// A missing mapping and a mapped null entity both raise ArgumentNullException.
			if (!Synchronizer.TryGetDxfEntity(elementIdToRemove, out entityToDelete) || entityToDelete == null)
				throw new System.ArgumentNullException("elementIdToRemove", "Can't find the corresponding entity to the specified element ID.");
			EntityToRemove = entityToDelete;
		}

		public SynchronisedRemoveCommand(DxfSynchronizer synchronizer, System.Guid elementIdToRemove, Entity entityToRemove)
			: base(synchronizer, new RemoveElementCommand(elementIdToRemove, synchronizer.DrawingDatabase))
		{
			if(entityToRemove == null)
				throw new System.ArgumentNullException("elementIdToRemove", "Can't remove a null entity from a model.");
			EntityToRemove = entityToRemove;
		}

		protected override bool FirstExecuteCore()
		{
			base.FirstExecuteCore();

			// The index and selection state are captured once, before the first removal, so every
			// redo and undo works from the entity's original position and selection.
			_dxfRemoveAction = new DxfEntityCollection.Actions.Remove(Synchronizer.Entities, Synchronizer.Entities.IndexOf(EntityToRemove));
			_wasSelected = Synchronizer.SelectedEntities.Contains(EntityToRemove);

			return ExecuteCore();
		}

		protected override bool ExecuteCore()
		{
			// The direction is None while the DXF removal and the wrapped command run, then set
			// back to LastEventDirection.
			Synchronizer.CurrentEventDirection = CADEventDirection.None;
			_dxfRemoveAction.Do(Invoker);
			if (_wasSelected)
			{
				Synchronizer.SelectedEntities.Remove(EntityToRemove);
			}
			Result result = OriginalCommand.Execute();
			Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
			// Only the wrapped command's outcome decides success.
			return result == Result.Success;
		}

		protected override void UnexecuteCore()
		{
			Synchronizer.CurrentEventDirection = CADEventDirection.None;
			// Undo runs in reverse: the element is restored first, then the entity goes back at
			// its recorded index, and into the selection if it was selected.
			OriginalCommand.Unexecute();
			_dxfRemoveAction.Undo(Invoker);
			if (_wasSelected)
			{
				Synchronizer.SelectedEntities.Add(EntityToRemove);
			}
			Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
		}
	}
}
