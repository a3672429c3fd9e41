namespace VisualDrawing.CADInterop.Commands
{
    using System;
    using WW.Actions;
    using WW.Cad.Model;
    using WW.Cad.Model.Entities;
    using WW.Cad.Model.Tables;
    using Welnevan.Commands;
    using VisualDrawing.Commands;
    using VisualDrawing.Elements;
    using VisualDrawing.CADInterop.Export.Dxf2;

    /// <summary>
    /// A synchronised command for AddElementCommand, which is convenient to use once, because it holds
    /// the DXF entitiy that it is supposed to add, thus after compilation, the command doesn't need to convert over
    /// to DXF, it just applies this already converted entity, thus a little performance is gained, but this could
    /// result in memory loss, so use it only in a safe way.
    /// </summary>
    public class SynchronisedAddCommand : SynchronisedCommandWrapper<AddElementCommand>
    {
        DxfEntityCollection.Actions.Add _dxfAddAction;

        public DxfEntity EntityToAdd { get; }

        protected readonly bool _selectIt;
        DxfLayer _newLayer;
        DxfBlock _newBlock;


        public SynchronisedAddCommand(DxfSynchronizer synchronizer, AddElementCommand originalCommand)
            : base(synchronizer, originalCommand)
        {
            // Converted once when the command is built, so redo adds the same entity object again.
            EntityToAdd = Synchronizer.VD2DxfVisitor.ConvertSingleElement(originalCommand.ElementToAdd);
            _selectIt = originalCommand.SelectIt;
        }


        /// <summary>
        /// Used to add an element that is already converted, or to convert it here when no entity
        /// is given; the new element is never selected.
        /// </summary>
        public SynchronisedAddCommand(
            DxfSynchronizer synchronizer, VisualDrawingElement newElement, DxfEntity newEntity = null)
            : base(synchronizer, new AddElementCommand(newElement, synchronizer.DrawingDatabase, false))
        {
            if (newEntity == null)
                newEntity = Synchronizer.VD2DxfVisitor.ConvertSingleElement(newElement);

            EntityToAdd = newEntity;
            _selectIt = false;
        }


        /// <summary>
        /// Records only a layer or block that is missing from the model, so undo never removes one
        /// that was there before the add.
        /// </summary>
        protected void CheckTableProperties(DxfEntity newEntity)
        {
            if (!OriginalCommand.AddLayerToo)
            {
                // Checked only when the original command does not add the layer itself, so the
                // layer is never added twice.
                _newLayer = Synchronizer.VD2DxfVisitor.Converter.LayerProvider.GetLayer(OriginalCommand.ElementToAdd);

                if (Synchronizer.Layers.Contains(_newLayer.Name))
                    _newLayer = null;
            }

            if (newEntity is DxfInsert insert && !Synchronizer.Model.Blocks.Contains(insert.Block))
            {
                _newBlock = insert.Block;
            }
        }


        protected override bool FirstExecuteCore()
        {
            base.FirstExecuteCore();

            CheckTableProperties(EntityToAdd);

            // The handle is set once on first run; redo adds the same handled entity back.
            Synchronizer.Model.SetHandle(EntityToAdd);
            _dxfAddAction = new DxfEntityCollection.Actions.Add(Synchronizer.Entities, EntityToAdd);

            return ExecuteCore();
        }


        protected override bool ExecuteCore()
        {
            Synchronizer.CurrentEventDirection = CADEventDirection.None;

            // The layer and block go in before the entity so it never refers to a missing table
            // entry.
            if (_newLayer != null)
                Synchronizer.Layers.Add(_newLayer);

            if (_newBlock != null)
                Synchronizer.Model.Blocks.Add(_newBlock);

            _dxfAddAction.Do(Invoker);

            if (_selectIt)
            {
                Synchronizer.SelectedEntities.Add(EntityToAdd);
            }

            Command.Result result = OriginalCommand.Execute();
            Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;

            // Return true if success and false if something went wrong (not successful):
            return result == Command.Result.Success;
        }


        protected override void UnexecuteCore()
        {
            Synchronizer.CurrentEventDirection = CADEventDirection.None;

            // Reverse order of execute: the visual side, then the entity, then the block, then the
            // layer.
            OriginalCommand.Unexecute();
            _dxfAddAction.Undo(Invoker);

            if (_newBlock != null)
                Synchronizer.Model.Blocks.Remove(_newBlock);

            if (_newLayer != null)
                Synchronizer.Layers.Remove(_newLayer);

            Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
        }
    }
}
