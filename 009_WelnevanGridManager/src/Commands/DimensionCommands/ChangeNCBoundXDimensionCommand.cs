/*
 * Changes a dimension between two net-component positions by moving the components at one or both
 * ends in each target polygon. The constructors turn a dimension or its two terminations into
 * start and end positions plus a total offset. Components are then looked up in the collection for
 * the opposite of the given orientation. FirstExecuteCore brackets the moves with BeginOperation
 * and EndOperation on the owning group. It issues one MoveNetComponentCommand per polygon that has
 * a component at the chosen position.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.Math;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands.DimensionCommands
{
    public class ChangeNCBoundXDimensionCommand : DynamicBatchCommand
    {
        readonly GridPolygonGroup _gpGroup;

        readonly GridPolygon[] _targetPolygons;

        readonly double _startNcPosition;

        readonly double _endNcPosition;

        readonly Orientation _ncOrientation;

        readonly BayExtensionMode _extensionMode;

        readonly double _totalOffset;

        public ChangeNCBoundXDimensionCommand(double startNcPos, double endNcPos, Orientation orientation, BayExtensionMode extensionMode, double offset, IEnumerable<GridPolygon> targetPolygons)
        {
            _targetPolygons = targetPolygons as GridPolygon[] ?? targetPolygons.ToArray();
            // First() throws on an empty polygon set. The whole command uses the group of the
            // first polygon, so all targets are expected to belong to it.
            _gpGroup = _targetPolygons.First().OwnerGroup;
            _startNcPosition = startNcPos;
            _endNcPosition = endNcPos;
            // Components are indexed by the opposite of the dimension's orientation.
            _ncOrientation = BaseMath.OppositeOrientation(orientation);
            _extensionMode = extensionMode;
            _totalOffset = offset;
        }

        public ChangeNCBoundXDimensionCommand(DimensionTermination startInfo, DimensionTermination endInfo, Orientation orientation, BayExtensionMode extensionMode, double changedLength, IEnumerable<GridPolygon> targetPolygons)
            : this(startInfo.Position, endInfo.Position, orientation, extensionMode, NCBoundDimensionExtensions.GetNetComponentOffset(changedLength, startInfo, endInfo), targetPolygons)
        { }

        public ChangeNCBoundXDimensionCommand(NCBoundXDimension dimension, BayExtensionMode extensionMode, double distanceValue)
            : this(dimension.Start, dimension.End, dimension.Orientation, extensionMode, distanceValue, dimension.GridPolygons)
        {
        }

        protected override bool FirstExecuteCore()
        {
            // BeginOperation is passed first and EndOperation second. The closing call at the end
            // passes the same pair swapped, so the moves sit between the two group operations.
            ProcessAction(_gpGroup.BeginOperation, _gpGroup.EndOperation);

            // Minus moves the start component by -offset and Plus moves the end component by
            // +offset. Center splits the offset between both ends: an offset of 10 moves the start
            // by -5 and the end by +5. Any other mode moves nothing.
            switch (_extensionMode)
            {
                case BayExtensionMode.Minus:
                    MoveNetComponents(_startNcPosition, -_totalOffset);
                    break;
                case BayExtensionMode.Plus:
                    MoveNetComponents(_endNcPosition, _totalOffset);
                    break;
                case BayExtensionMode.Center:
                    MoveNetComponents(_startNcPosition, -_totalOffset * 0.5);
                    MoveNetComponents(_endNcPosition, _totalOffset * 0.5);
                    break;
            }

            ProcessAction(_gpGroup.EndOperation, _gpGroup.BeginOperation);

            return true;
        }

        private void MoveNetComponents(double position, double offset)
        {
            foreach (var gridPolygon in _targetPolygons)
            {
                // A null result means this polygon has no component at that position, and the
                // polygon is skipped.
                var nc = gridPolygon.GetNcCollectionFor(_ncOrientation)[position];

                if (nc != null)
                {
                    var descriptor = new Descriptors.NcMovementDescriptor(gridPolygon, nc);
                    descriptor.Calculate(offset);

                    // The movement is computed into the descriptor before the command is built.
                    // The command is created with the draw buffer turned off.
                    var cmd = new MoveNetComponentCommand(descriptor, false);
                    ProcessCommand(cmd);
                }
            }
        }
    }
}
