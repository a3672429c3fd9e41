/*
 * Keeps the DXF model in step when visual drawing elements are transformed or copied by a
 * TransformElementsCommand. The 3x3 transformation is converted once to a CAD-library 4x4 matrix
 * and applied to the mapped DXF entities, or to clones of them when copying, before the wrapped
 * visual drawing command runs. Every execute and undo path sets the synchronizer's event direction
 * to None while it edits both models and restores LastEventDirection afterwards, so these edits
 * start no further synchronisation. FirstExecuteCore builds the recorded DXF actions, and
 * ExecuteCore and UnexecuteCore replay or undo them for redo and undo.
 */
namespace VisualDrawing.CADInterop.Commands
{
    using WW.Cad.Model.Entities;
    using WW.Cad.Model.Tables;
    using WW.Cad.Drawing;
    using WW.Math;
    using VisualDrawing;
    using Elements;
    using WW.Cad.Model;
    using System;
    using System.Collections.Generic;
    using VisualDrawing.CADInterop.Export.Dxf2;
    using VisualDrawing.CADInterop.Import.Dxf2;
    using Welnevan.Commands;
    using Welnevan.Math.LinearAlgebra;

    public class SynchronisedTransformCommand : SynchronisedCommandWrapper<GdiDrawingControl.CadDrawing.Commands.TransformElementsCommand>
    {
        /// <summary>
        /// Collects the undoable actions that TransformMe records, so redo and undo can replay them
        /// without recomputing the geometry.
        /// </summary>
        readonly WW.Actions.CommandGroup _transformEntitiesCommand;
        readonly Matrix4D _cadLibTransformation;
        /// <summary>
        /// These three arrays are index-aligned with Elements and filled only by a copying first
        /// execution.
        /// </summary>
        readonly DxfEntityCollection.Actions.Add[] _addCloneCommands;
        readonly DxfEntity[] _clonedEntities;
        readonly bool[] _selectClone;

        public bool CopyElements => OriginalCommand.CopyElements;

        public IList<VisualDrawingElement> Elements => OriginalCommand.Elements;

        public Matrix3x3 Transformation => OriginalCommand.Transformation;


        /// <summary>
        /// The by-value parameter is passed on by ref, so the caller's own matrix variable is never
        /// handed to that ref parameter.
        /// </summary>
        public SynchronisedTransformCommand(
            DxfSynchronizer synchronizer, List<VisualDrawingElement> elements, Matrix3x3 transform, bool copyElements = false)
            : this(synchronizer, elements, ref transform, copyElements)
        { }


        public SynchronisedTransformCommand(
            DxfSynchronizer synchronizer, List<VisualDrawingElement> elements, ref Matrix3x3 transform, bool copyElements = false)
            : this(
                  synchronizer,
                  new GdiDrawingControl.CadDrawing.Commands.TransformElementsCommand(
                      elements,
                      synchronizer.DrawingDatabase,
                      copyElements,
                      ref transform))
        { }


        public SynchronisedTransformCommand(
            DxfSynchronizer synchronizer, GdiDrawingControl.CadDrawing.Commands.TransformElementsCommand originalCommand)
            : base(synchronizer, originalCommand)
        {
            // Converted once here and reused for every entity and clone.
            _cadLibTransformation = Math2DxfConverter.Convert(originalCommand.Transformation);
            _transformEntitiesCommand = new WW.Actions.CommandGroup();
            // Copying 3 elements gives arrays of length 3; a plain transform gives length 0, so
            // the clone loops in ExecuteCore and UnexecuteCore do nothing.
            _addCloneCommands =
                new DxfEntityCollection.Actions.Add[originalCommand.CopyElements ? originalCommand.Elements.Count : 0];
            _clonedEntities = new DxfEntity[_addCloneCommands.Length];
            _selectClone = new bool[_addCloneCommands.Length];
        }


        protected override bool FirstExecuteCore()
        {
            base.FirstExecuteCore();

            // Set before any DXF edit so the entity changes below start no synchronisation back
            // into the visual drawing.
            Synchronizer.CurrentEventDirection = CADEventDirection.None;

            if (!CopyElements)
            {   // Simple transformation:
                foreach (VisualDrawingElement element in Elements)
                {
                    if (Synchronizer.TryGetDxfEntity(element.Id, out DxfEntity entity))
                    {
                        // The new geometry is applied now and the matching actions are stored in
                        // the group for later redo or undo.
                        entity.TransformMe(new TransformConfig(), _cadLibTransformation, _transformEntitiesCommand);
                    }
                    else
                    {
                        // Every element must already have a mapped DXF entity; otherwise this
                        // throws.
                        throw new InvalidOperationException(
                            "Could not find the corresponding DXF entity to a visual drawing element, thus unable to transform it.");
                    }
                }
            }
            else
            {   // Copy and transform elements:
                // One shared context for all clones, so references among them are resolved
                // together by ResolveReferences after the loop.
                CloneContext context = new CloneContext(
                    Synchronizer.Model, Synchronizer.Model, ReferenceResolutionType.CloneMissing);

                for (int i = 0; i < Elements.Count; i++)
                {
                    var element = Elements[i];

                    if (Synchronizer.TryGetDxfEntity(element.Id, out DxfEntity entity))
                    {
                        DxfEntity clone = (DxfEntity)entity.Clone(context);

                        // Gives the clone its own handle in the model before that handle is stored
                        // in the mapping.
                        Synchronizer.Model.SetHandle(clone);

                        // CopiedElements is paired with Elements by index i, so the i-th copy is
                        // mapped to the i-th clone.
                        var originalCommand = OriginalCommand;

                        if (element is VisualSymbol)
                        {
                            // If we clone a symbol, the copied/cloned VD element (i.e. the VD symbol) should be
                            // on the same map node as the copied/cloned DXF insert (i.e the entity that is produced by
                            // Vd2DxfConverter), because changing the DXF insert will re-create a VD symbol that can
                            // be matched with the old symbol when changing back the inset, thus it doesn't create new ID
                            // for this symbol.
                            Synchronizer.Mapping.AddSiblingNode(
                                element.Id, originalCommand.CopiedElements[i].Id, clone.Handle);
                        }
                        else
                        {
                            // A non-symbol copy shares one map node with the source element id and
                            // the clone's handle.
                            Synchronizer.Mapping.StoreKeyPairInTheSameNode(
                                element.Id, originalCommand.CopiedElements[i].Id, clone.Handle);
                        }

                        // Clones keep their transformed geometry across undo, because
                        // UnexecuteCore only removes them; redo just re-adds them.
                        clone.TransformMe(new TransformConfig(), _cadLibTransformation, _transformEntitiesCommand);

                        _clonedEntities[i] = clone;
                        _addCloneCommands[i] = new DxfEntityCollection.Actions.Add(Synchronizer.Entities, clone);
                        _addCloneCommands[i].Do(Invoker);

                        // The clone's selection mirrors the source element's, and the flag is
                        // stored so redo can repeat it.
                        _selectClone[i] = element.IsSelected;

                        if (_selectClone[i])
                            Synchronizer.SelectedEntities.Add(clone);
                    }
                    else
                    {
                        throw new InvalidOperationException(
                            "Could not find the corresponding DXF entity to a visual drawing element, thus unable to transform it.");
                    }
                }

                context.ResolveReferences();
            }

            // The visual drawing command runs only after the DXF side is updated; anything other
            // than Success makes this return false.
            Command.Result result = OriginalCommand.Execute();
            Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
            return result == Command.Result.Success;
        }


        protected override bool ExecuteCore()
        {
            Synchronizer.CurrentEventDirection = CADEventDirection.None;

            if (CopyElements)
            {
                for (int i = 0; i < _addCloneCommands.Length; i++)
                {
                    // Redo re-adds the same clone objects created by the first execution.
                    _addCloneCommands[i].Do(Invoker);

                    if (_selectClone[i])
                        Synchronizer.SelectedEntities.Add(_clonedEntities[i]);
                }
            }
            else
            {
                _transformEntitiesCommand.Do(Invoker);
            }

            Command.Result result = OriginalCommand.Execute();
            Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
            return result == Command.Result.Success;
        }


        protected override void UnexecuteCore()
        {
            Synchronizer.CurrentEventDirection = CADEventDirection.None;

            // The visual drawing side is undone first, and then the DXF actions are undone in the
            // steps below.
            OriginalCommand.Unexecute();

            if (CopyElements)
            {
                // Undo walks in reverse order and removes a clone from the selection before its
                // add action is undone.
                for (int i = _addCloneCommands.Length - 1; i >= 0; i--)
                {
                    if (_selectClone[i])
                        Synchronizer.SelectedEntities.Remove(_clonedEntities[i]);

                    _addCloneCommands[i].Undo(Invoker);
                }
            }
            else
            {
                _transformEntitiesCommand.Undo(Invoker);
            }

            Synchronizer.CurrentEventDirection = Synchronizer.LastEventDirection;
        }
    }

    /// <summary>
    /// Specialises the transform command to pure translations.
    /// </summary>
    public class SynchronisedTranslateCommand : SynchronisedTransformCommand
    {
        public SynchronisedTranslateCommand(
            DxfSynchronizer synchronizer, GdiDrawingControl.CadDrawing.Commands.TranslateElementsCommand originalCommand) 
            : base(synchronizer, originalCommand)
        { }


        /// <summary>
        /// The offset becomes a translation matrix; an offset of (5, 2) moves every element by 5
        /// along x and 2 along y.
        /// </summary>
        public SynchronisedTranslateCommand(
            DxfSynchronizer synchronizer, List<VisualDrawingElement> elements, Vect2 offset, bool copyElements = false) 
            : base(synchronizer, elements, Matrix3x3.CreateTranslation(offset), copyElements)
        { }
    }
}
