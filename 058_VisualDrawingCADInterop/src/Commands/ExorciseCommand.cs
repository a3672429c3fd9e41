/*
 * Replaces each closed or closable polyline that the Exorciser can split with the entities it
 * returns. The constructor does all geometry work and queues one remove command per split polyline
 * plus one add command per resulting entity. Executing runs every remove before any add, and
 * undoing reverses adds first and then removes, each in reverse order. Entities of other types, or
 * polylines the Exorciser rejects, produce no commands, so the command may do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using VisualDrawing.CADInterop.Import.Dxf2;
using VisualDrawing.Elements;
using WW.Actions;
using WW.Cad.Model.Entities;

namespace VisualDrawing.CADInterop.Commands
{
    public class ExorciseCommand : SynchronisedCommand
    {
        /// <summary>
        /// One entry per split polyline, in input order, filled only by CreateCommand.
        /// </summary>
        private readonly List<SynchronisedRemoveCommand> _removeCommands;
        /// <summary>
        /// Holds all replacement entities of all split polylines; entries for one source are
        /// contiguous and follow its input order.
        /// </summary>
        private readonly List<SynchronisedAddCommand> _addCommands;

        /// <summary>
        /// Entity types for which this command can perform.
        /// If the polyline or the overlap in general does not satisfy all conditions supported by the Exorciser class
        /// the command will simply do nothing.
        /// Therefore a certain type is here while inside the Exorciser it can additionally be checked if the shape
        /// actually is an exorcist candidate.
        /// </summary>
        public static readonly Type[] SupportedEntityTypes = new Type[] { typeof(DxfLwPolyline), typeof(DxfPolyline2D) };

        /// <summary>
        /// Convenience overload that gives every sub-command a fresh CommandInvoker.
        /// </summary>
        public ExorciseCommand(DxfSynchronizer synchronizer, IEnumerable<DxfEntity> input) : this(synchronizer, input, new CommandInvoker()) { }

        public ExorciseCommand(DxfSynchronizer synchronizer, IEnumerable<DxfEntity> input, CommandInvoker invoker)
            : base(synchronizer)
        {
            // Rejected before any entity is examined, so a failed construction leaves no
            // half-built command lists.
            if (synchronizer.Model == null)
                throw new ArgumentNullException("synchronizer", "Can't perform exorcise command without a valid model.");
            // Reuses an existing array and otherwise enumerates the input once, so the Any check
            // and the loop see the same entities.
            var inputArray = input as DxfEntity[] ?? input.ToArray();
            if (inputArray.Any(pl => pl.Model != synchronizer.Model))
                throw new ArgumentException("All entities have to belong to the same model in order to exorcise them.", "input");

            _removeCommands = new List<SynchronisedRemoveCommand>();
            _addCommands = new List<SynchronisedAddCommand>();
            foreach (var dxfEntity in inputArray)
            {
                var lwPolyline = dxfEntity as DxfLwPolyline;
                if (lwPolyline != null)
                {
                    ICollection<DxfEntity> resultPlines;
                    // An open polyline is first closed within DwgRepairSettings.ExorciseEps. The
                    // short-circuit means the Exorciser only runs on closed shapes, and it is
                    // passed the Closed flag as read after TryClose.
                    if ((lwPolyline.Closed || lwPolyline.TryClose(DwgRepairSettings.ExorciseEps))
                        && Exorciser.TryExorcisePolyline(lwPolyline.Vertices, lwPolyline.Closed, out resultPlines))
                    {
                        CreateCommand(lwPolyline, resultPlines, invoker);
                    }
                }
                else
                {
                    // Any entity that is neither of the two supported polyline types is skipped
                    // without error.
                    var polyline2D = dxfEntity as DxfPolyline2D;
                    if (polyline2D != null)
                    {
                        if (polyline2D.Closed || polyline2D.TryClose(DwgRepairSettings.ExorciseEps))
                        {
                            ICollection<DxfEntity> resultPlines;
                            if (Exorciser.TryExorcisePolyline(polyline2D.Vertices, polyline2D.Closed, out resultPlines))
                            {
                                CreateCommand(polyline2D, resultPlines, invoker);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first run does the base bookkeeping and then takes the same path as a redo.
        /// </summary>
        protected override bool FirstExecuteCore()
        {
            base.FirstExecuteCore();
            return ExecuteCore();
        }

        protected override bool ExecuteCore()
        {
            // Once a sub-command fails, the accumulator is false and && skips every later Execute.
            // If the second of three removes fails, the third remove and all adds never run, and
            // the result is false.
            return _removeCommands.Aggregate(true, (current, replaceCommand) => current && replaceCommand.Execute() == Command.Result.Success)
                && _addCommands.Aggregate(true, (current, replaceCommand) => current && replaceCommand.Execute() == Command.Result.Success);
        }

        protected override void UnexecuteCore()
        {
            // Added entities are taken out first, newest first, before the removed polylines are
            // restored.
            for (int i = _addCommands.Count - 1; i >= 0; i--)
            {
                _addCommands[i].Unexecute();
            }
            for (int i = _removeCommands.Count - 1; i >= 0; i--)
            {
                _removeCommands[i].Unexecute();
            }
        }

        /// <summary>
        /// Throws when the polyline has no visual drawing element, which aborts the whole
        /// constructor.
        /// </summary>
        private void CreateCommand(DxfEntity entityToRemove, IEnumerable<DxfEntity> entitiesToAdd, CommandInvoker invoker)
        {
            VisualDrawingElement vdPolyline;
            if (!Synchronizer.TryGetVisualDrawingElement(entityToRemove.Handle, out vdPolyline))
                throw new ArgumentException("Cannot find a corresponding visual drawing element to a DXF entity.", "entityToRemove");

            _removeCommands.Add(new SynchronisedRemoveCommand(Synchronizer, vdPolyline.Id, entityToRemove) { Invoker = invoker });

            foreach (var currentPline in entitiesToAdd)
            {
                // Each new entity is passed with its source to Exorciser.InitExorcisedEntity
                // before it gets a handle and is converted.
                Exorciser.InitExorcisedEntity(entityToRemove, currentPline);

                // The model assigns the handle before conversion. Single then throws unless the
                // visitor yields exactly one visual drawing element.
                Synchronizer.Model.SetHandle(currentPline);
                var vdEntity = Synchronizer.Dxf2VDVisitor.VisitSingleElement(Synchronizer.Model, currentPline).Single();

                _addCommands.Add(new SynchronisedAddCommand(Synchronizer, vdEntity, currentPline) { Invoker = invoker });

            }
        }
    }
}
