/*
 * Swaps one drawing element and its DXF entity for new ones as a single undoable step, building on
 * SynchronisedAddCommand for the added side. Each constructor looks up the DXF entity mapped to
 * the element being replaced and stores a ReplaceElementCommand as the wrapped command in place of
 * the one the base constructor made. Execution removes the old entity, runs the base add, and
 * moves the selection from the old entity to the new one if the old one was selected; undo
 * reverses these steps.
 */
using System;
using Welnevan.Commands;
using VisualDrawing.Commands;
using VisualDrawing.Elements;
using WW.Cad.Model.Entities;
using Entity = WW.Cad.Model.Entities.DxfEntity;

namespace VisualDrawing.CADInterop.Commands
{
	public class SynchronisedReplaceCommand : SynchronisedAddCommand
	{
		private DxfEntityCollection.Actions.Remove _dxfRemoveAction;
		private bool _wasSelected;

		public Entity EntityToRemove
		{
			get;
			private set;
		}
		/// <summary>
		/// Hides the base property with a cast; both constructors store a ReplaceElementCommand
		/// there, so the cast holds for commands built here.
		/// </summary>
		public new ReplaceElementCommand OriginalCommand
		{
			get { return (ReplaceElementCommand) base.OriginalCommand; }
		}

		public SynchronisedReplaceCommand(DxfSynchronizer synchronizer, ReplaceElementCommand originalCommand)
			: base(synchronizer, originalCommand.ElementToAdd)
		{
			Entity entityToDelete;
			if (!Synchronizer.TryGetDxfEntity(originalCommand.ElementToRemove.Id, out entityToDelete) || entityToDelete == null)
				throw new ArgumentException("Can't find the corresponding entity to the specified element ID.", "originalCommand");

			// Replaces whatever wrapped command the base constructor set.
			base.OriginalCommand = originalCommand;
			EntityToRemove = entityToDelete;
		}

		public SynchronisedReplaceCommand(DxfSynchronizer synchronizer, VisualDrawingElement elementToReplace, VisualDrawingElement newElement, Entity newEntity = null)
			: base(synchronizer, newElement, newEntity)
		{
			Entity entityToDelete;
			if (!Synchronizer.TryGetDxfEntity(elementToReplace.Id, out entityToDelete) || entityToDelete == null)
				throw new ArgumentException("Can't find the corresponding entity to the specified element ID.", "elementToReplace");
			base.OriginalCommand = new ReplaceElementCommand(elementToReplace, newElement, synchronizer.DrawingDatabase);
			EntityToRemove = entityToDelete;
		}

		protected override bool FirstExecuteCore()
		{
			// The old entity's index and selection state are recorded before
			// base.FirstExecuteCore, so they describe the collection before this command changes
			// it.
			_dxfRemoveAction = new DxfEntityCollection.Actions.Remove(Synchronizer.Entities, Synchronizer.Entities.IndexOf(EntityToRemove));
			_wasSelected = Synchronizer.SelectedEntities.Contains(EntityToRemove);

			return base.FirstExecuteCore();
		}

		protected override bool ExecuteCore()
		{
			Synchronizer.CurrentEventDirection = CADEventDirection.None;
			// The old entity is removed before the new one is added.
			_dxfRemoveAction.Do(Invoker);
			bool result = base.ExecuteCore();
			if (_wasSelected)
			{
				Synchronizer.SelectedEntities.Remove(EntityToRemove);
				Synchronizer.SelectedEntities.Add(EntityToAdd);
			}
			Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
			return result;
		}

		protected override void UnexecuteCore()
		{
			Synchronizer.CurrentEventDirection = CADEventDirection.None;
			// Undo runs backwards: the add is undone, then the old entity is put back at its
			// recorded index.
			base.UnexecuteCore();
			_dxfRemoveAction.Undo(Invoker);
			if (_wasSelected)
			{
				Synchronizer.SelectedEntities.Remove(EntityToAdd);
				Synchronizer.SelectedEntities.Add(EntityToRemove);
			}
			Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
		}
	}
}
