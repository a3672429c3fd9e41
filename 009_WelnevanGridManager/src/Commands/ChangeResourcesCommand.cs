/*
 * Gives a set of net nodes, segments and infills one new wireframe resource, undoably. For each
 * object, the constructor stores a memento holding a copy of its resource collection before the
 * change and a one-resource collection after it; objects of other kinds are ignored. Execute and
 * Unexecute both call ChangeResources. That method finds each object again in the group by its
 * geometry and installs a fresh copy of the after or before collection. It then redraws the
 * affected objects, including infills touching the end nodes of any changed segment.
 */
using System.Collections.Generic;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;
using System.Linq;

namespace Welnevan.GridManager.Commands
{
    public class ChangeResourcesCommand : Welnevan.Commands.Command
    {
        public ChangeResourcesCommand(IEnumerable<GridPolygonObject> entities, WireframeResource newResource)
        {
            // The group is taken from the first entity alone and used for all of them; First
            // throws if entities is empty.
            _gpGroup = entities.First().OwnerGroup;

            foreach (GridPolygonObject gpo in entities)
            {
                NetNode nn = gpo as NetNode;
                Segment seg = gpo as Segment;
                GridPolygonInfill infill = gpo as GridPolygonInfill;

                if (nn != null)
                {
                    _mementos.Add(new NetNodeMemento(nn, newResource));
                }
                else if (seg != null)
                {
                    _mementos.Add(new SegmentMemento(seg, newResource));
                }
                else if (infill != null)
                {
                    _mementos.Add(new InfillMemento(infill, newResource));
                }
            }
        }

        protected override bool ExecuteCore()
        {
            ChangeResources(false);
            return true;
        }

        protected override void UnexecuteCore()
        {
            ChangeResources(true);
        }

        void ChangeResources(bool undo)
        {
            // The resource watcher is set to null while collections change, inside a
            // BeginOperation/EndOperation pair, and restored at the end.
            ResourceWatcher rw = _gpGroup.ResourceWatcher;
            _gpGroup.ResourceWatcher = null;
            _gpGroup.BeginOperation();

            HashSet<NetNode> changedSegmentEndpoints = new HashSet<NetNode>();

            foreach (Memento memento in _mementos)
            {
                // Objects are looked up by stored geometry rather than kept by reference, and a
                // memento whose object is no longer found is skipped.
                GridPolygonObject go = memento.FindObject(_gpGroup);
                if (go != null)
                {
                    WireframeResourceCollection newRc =
                        undo ? memento.WrcBefore.Clone() : memento.WrcAfter.Clone();

                    go.WireframeResourceCollection = newRc;

                    if (newRc.Count == 1)
                    {
                        newRc.SetValidResource(
                            newRc.First(), null);
                    }

                    go.InvalidateViews();

                    Segment seg = go as Segment;
                    if (seg != null)
                    {
                        changedSegmentEndpoints.Add(seg.StartNetNode);
                        changedSegmentEndpoints.Add(seg.EndNetNode);
                    }
                }
            }

            foreach( GridPolygonInfill infill in _gpGroup.AllInfills )
            {
                // An infill is redrawn when any of its nodes is an endpoint of a changed segment,
                // even though the infill's own resource did not change.
                if (infill.NetNodes.Any(nn => changedSegmentEndpoints.Contains(nn)))
                {
                    infill.InvalidateViews();
                }
            }

            _gpGroup.EndOperation();
            _gpGroup.ResourceWatcher = rw;
        }

        abstract class Memento
        {
            public WireframeResourceCollection WrcBefore { get; private set; }
            public WireframeResourceCollection WrcAfter { get; private set; }

            protected Memento(GridPolygonObject obj, WireframeResource newResource)
            {
                WrcBefore = obj.WireframeResourceCollection.Clone();
                // The after collection holds its own clone of newResource, so no two mementos
                // share it.
                WrcAfter = new WireframeResourceCollection(obj.ViewContext, new[] { newResource.Clone() });
            }

            public abstract GridPolygonObject FindObject(GridPolygonGroup gpGroup);
        }

        class NetNodeMemento : Memento
        {
            readonly Vect2 _position;

            public NetNodeMemento(NetNode nn, WireframeResource newResource)
                : base(nn, newResource)
            {
                // Net nodes are found again by position only.
                _position = nn.Position;
            }

            public override GridPolygonObject FindObject(GridPolygonGroup gpGroup)
            {
                return gpGroup.FindNetNode(_position, -1);
            }
        }

        class SegmentMemento : Memento
        {
            readonly IBoundedCurve2 _segmentGeometric;

            public SegmentMemento(Segment seg, WireframeResource newResource)
                : base(seg, newResource)
            {
                // Segments are found again by their geometric curve.
                _segmentGeometric = seg.RepresentingGeometric;
            }

            public override GridPolygonObject FindObject(GridPolygonGroup gpGroup)
            {
                return gpGroup.FindSegment(_segmentGeometric);
            }
        }

        class InfillMemento : Memento
        {
            readonly Vect2[] _positions;
            readonly AABB2 _bb;

            public InfillMemento(GridPolygonInfill infill, WireframeResource newResource)
                : base(infill, newResource)
            {
                // Infills are found again by their vertex positions together with their bounding
                // box.
                _positions = infill.VerticesLastRepeated.Select(v => v.Position).ToArray();
                _bb = infill.BoundingBox;
            }

            public override GridPolygonObject FindObject(GridPolygonGroup gpGroup)
            {
                return gpGroup.FindInfill(_positions, _bb);
            }
        }

        private readonly GridPolygonGroup _gpGroup;
        private readonly List<Memento> _mementos = new List<Memento>();
    }
}
