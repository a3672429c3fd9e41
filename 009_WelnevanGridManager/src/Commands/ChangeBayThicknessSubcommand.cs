/*
 * Changes the thickness of the bay between _bayStart and _bayEnd along one orientation, undoably,
 * by moving the group's division handles. On the first Execute, Prepare queues deletion of every
 * arc segment in the group. It also computes a new position for each handle that is not fixed,
 * recording each old and new position as a pair. Execute deletes the arcs, moves the handles,
 * refreshes every polygon's net components and redraws. Unexecute runs the same steps backwards,
 * using the other half of each pair.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Welnevan.Commands;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.Commands
{
    internal class ChangeBayThicknessSubcommand : GridPolygonGroupCommand
    {
        private readonly IRootTemplateProxy _rootTemplateProxy;

        private bool _isPrepared;

        private readonly GridPolygonGroupCommand _removeArcSegmentsAction;

        /// <summary>
        /// Pairs a handle's position after Execute with its position before it, so one record
        /// drives both directions.
        /// </summary>
        private struct NCHDestination : IEquatable<NCHDestination>
        {
            readonly double ExecDest;
            readonly double UnexecDest;

            public NCHDestination( double pExecDest, double pUnexecDest )
            {
                this.ExecDest = pExecDest;
                this.UnexecDest = pUnexecDest;
            }

            /// <summary>
            /// On undo the handle currently sits at ExecDest and returns to UnexecDest; Dest gives
            /// the opposite value.
            /// </summary>
            public double Source( bool pIsUnexec )
            {
                return pIsUnexec ? this.ExecDest : this.UnexecDest;
            }

            public double Dest( bool pIsUnexec )
            {
                return pIsUnexec ? this.UnexecDest : this.ExecDest;
            }

            public override int GetHashCode()
            {
            	return ExecDest.GetHashCode() * 31 + UnexecDest.GetHashCode();
            }

            /// <summary>
            /// The comparison is exact and matches GetHashCode, so the set treats two records as
            /// one only when both positions are identical.
            /// </summary>
            public bool Equals( NCHDestination other )
            {
                return ExecDest == other.ExecDest && UnexecDest == other.UnexecDest;
            }
        }

        private readonly HashSet<NCHDestination> _nchDestinations = new HashSet<NCHDestination>(); 
        private readonly Orientation _bayOrientation;
        private readonly double _bayStart;
        private readonly double _bayEnd;
        private readonly double _newThickness;
        private readonly BayExtensionMode _extensionMode;
        private readonly double _newBayStart;
        private readonly double _newBayEnd;
        private readonly bool _lockOutline;

        public ChangeBayThicknessSubcommand(GridPolygonGroup gpGroup, Orientation bayOrientation, double bayStart, double bayEnd, 
            double newThickness, BayExtensionMode extensionMode, bool lockOutline,
            IRootTemplateProxy rootTemplateProxy = null )
            : base( gpGroup, false )
        {
            _rootTemplateProxy = rootTemplateProxy;
            _bayOrientation = bayOrientation;
            _bayStart = bayStart;
            _bayEnd = bayEnd;
            _newThickness = newThickness;
            _extensionMode = extensionMode;
            _lockOutline = lockOutline;

            // Minus keeps the bay end, Plus keeps the bay start, and any other mode keeps the
            // centre. For a bay 100..200 made 150 thick, Minus gives 50..200, Plus gives 100..250
            // and Center gives 75..225.
            switch (extensionMode)
            {
                case BayExtensionMode.Minus:
                    _newBayStart = bayEnd - newThickness;
                    _newBayEnd = bayEnd;
                    break;
                case BayExtensionMode.Plus:
                    _newBayEnd = bayStart + newThickness;
                    _newBayStart = bayStart;
                    break;
                default:
                    _newBayStart = (_bayStart + _bayEnd - newThickness)*0.5;
                    _newBayEnd = (_bayStart + _bayEnd + newThickness)*0.5;
                    break;
            }

            // The arc deletions live in their own group command so they can run before the handles
            // move and be undone after the handles are restored.
            _removeArcSegmentsAction = new GridPolygonGroupCommand( gpGroup, false );
        }

        public override Result Execute()
        {
            // Preparation happens once, on the first Execute; redo reuses the recorded
            // destinations instead of recomputing them from handles that have since moved.
            if( !_isPrepared )
            {
                Prepare();
                _isPrepared = true;
            }

            _removeArcSegmentsAction.Execute();

            ExecuteImpl(false);
            return base.Execute();
        }

        /// <summary>
        /// Reverses Execute step for step: base commands first, then the handles, and the arcs come
        /// back last.
        /// </summary>
        public override void Unexecute()
        {
            base.Unexecute();
            ExecuteImpl(true);
            _removeArcSegmentsAction.Unexecute();
        }

        private void ExecuteImpl(bool unexec)
        {
            NCHandleCollection nchCollection = _gpGroup.GetHandleCollectionByOrientation(_bayOrientation);
            Dictionary<NCHDestination, NetComponentHandle> removedNCHs = new Dictionary<NCHDestination, NetComponentHandle>();

            // All affected handles are removed before any is re-added, because the collection is
            // looked up by position. Moving them one at a time could let a later lookup by source
            // position find a handle that had just been moved there.
            foreach ( NCHDestination nchDest in _nchDestinations)
            {
                NetComponentHandle nch = nchCollection[nchDest.Source(unexec)];
                nchCollection.Remove(nch);
                removedNCHs[nchDest] = nch;
            }

            foreach ( NCHDestination nchDest in _nchDestinations)
            {
                NetComponentHandle nch = removedNCHs[nchDest];
                nch.Position = nchDest.Dest(unexec);
                nchCollection.Add(nch);
            }

            foreach (GridPolygon gridPolygon in _gpGroup)
            {
                gridPolygon.UpdateNetComponentCollections();
            }

            UpdateDrawings();
        }

        private void UpdateDrawings()
        {
            _gpGroup.ExecuteDefaultUpdate();
        }

        private void Prepare()
        {
            InitRemoveArcSegmentsAction();

            NCHandleCollection collection = _gpGroup.GetHandleCollectionByOrientation(_bayOrientation);

            // The upper limit is the last handle's final position: its current one if it is fixed,
            // otherwise where it will move. The lower limit is the first handle's current
            // position.
            double maxPos = 
                IsFixed( collection.Last(), collection ) ? collection.Last().Position : CalcDest( collection.Last() );
            double minPos = collection.First().Position;

            ApproximateComparer apx = _gpGroup.Apx;
            foreach (NetComponentHandle nch in collection)
            {
                if(IsFixed(nch, collection))
                    continue;


                double newPos = CalcDest(nch);
                // Each moving handle must end at or below the upper limit, and also at or above
                // the lower limit when the outline is locked. Otherwise an exception is thrown,
                // and Execute stops before anything moves.
                if (apx.IsLessOrEqual(newPos, maxPos) && (!_lockOutline || apx.IsLessOrEqual(minPos, newPos)))
                {
                    SetNCHDestination(nch, newPos);
                }
                else
                {
                    throw new InvalidOperationException("Chained thickness change command moves divisions outside contour!");
                }
            }
        }

        private void SetNCHDestination(NetComponentHandle nch, double dest)
        {
            _nchDestinations.Add(new NCHDestination(dest, nch.Position));
        }

        private bool IsFixed(NetComponentHandle nch, NCHandleCollection collection)
        {
            // With a locked outline, the first and last handles never move.
            if (_lockOutline )
            {
                NetComponentHandle first, last;
                collection.FirstLast(out first, out last);
                if (nch == first || nch == last)
                {
                    return true;
                }
            }

            if (_rootTemplateProxy != null && _rootTemplateProxy.IsFixedDivision(nch.Position))
                return true;

            // In Center mode only the outline and template rules fix handles. In Plus mode,
            // handles before the bay stay put; in any other mode, handles after the bay stay put.
            if (_extensionMode == BayExtensionMode.Center)
                return false;

            if( _extensionMode == BayExtensionMode.Plus )
            {
                return ApproximateComparer.Default.IsLess(nch.Position, _bayStart);
            }
            return ApproximateComparer.Default.IsLess(_bayEnd, nch.Position);
        }

        private double CalcDest(NetComponentHandle nch)
        {
            // Handles inside the bay, ends included, are scaled linearly into the new bay. For
            // 100..200 made 150 thick in Center mode (new bay 75..225), 100 goes to 75, 150 to 150
            // and 200 to 225.
            if( ApproximateComparer.Default.IsLessOrEqual(_bayStart, nch.Position) &&
                ApproximateComparer.Default.IsLessOrEqual(nch.Position, _bayEnd) )
            {
                return (nch.Position - _bayStart) / (_bayEnd - _bayStart) * _newThickness + _newBayStart;
            }
            else if( ApproximateComparer.Default.IsLess( nch.Position, _bayStart ) )
            {
                if( _extensionMode == BayExtensionMode.Minus )
                    return nch.Position + _newBayStart - _bayStart;
                else if( _extensionMode == BayExtensionMode.Center )
                    return nch.Position + _newBayStart - _bayStart;
                else
                    throw new Exception("Fixed!");
            }

            // Handles after the bay shift by the change of the bay end, e.g. 300 goes to 325 in
            // Center mode; in Minus mode they are fixed.
            if (_extensionMode == BayExtensionMode.Plus)
                return nch.Position + _newBayEnd - _bayEnd;
            else if (_extensionMode == BayExtensionMode.Center)
                return nch.Position + _newBayEnd - _bayEnd;
            else
                // ReSharper disable HeuristicUnreachableCode
                throw new Exception("Fixed!");
            // ReSharper restore HeuristicUnreachableCode
        }

        private void InitRemoveArcSegmentsAction()
        {
            // Queues a delete, with merging enabled and no other curves listed, for every arc
            // segment of every polygon in the group.
            foreach( GridPolygon gridPolygon in _gpGroup )
            {
                foreach( ArcSegment arcSegment in gridPolygon.ArcSegments )
                {
                    DeleteArcSegmentCommand command = new DeleteArcSegmentCommand(
                        gridPolygon,
                        arcSegment.Arc,
                        true,
                        null);

                    _removeArcSegmentsAction.Commands.Add(command);
                }
            }
        }
    }
}
