/*
 * Applies 2D transforms, range by range, to the boundary loops of a DXF hatch, changing the hatch
 * in place. HatchSkinner keeps a list of SkinnedVertexGroup records. Each record gives a loop
 * index, an inclusive Start..End range and an aggregated transform. One shared enumerator walks
 * these records in step with the hatch's boundary paths. For each path, the class seeks the groups
 * of that loop and then transforms one of three things: the polyline vertices, the vertices of
 * polyline boundary objects, or the edges through EdgeSkinner, which moves the same enumerator on
 * as it visits. The walk needs the groups in ascending loop order, because groups of an earlier
 * loop are skipped once a later loop is sought.
 */
using System.Collections.Generic;
using Welnevan.MathF.Skinning;
using Welnevan.ProductModeling.Extensions;
using VisualDrawing.CADInterop.Export.Dxf2;
using WW.Cad.Drawing;
using WW.Cad.Model.Entities;
using static WW.Cad.Model.Entities.DxfHatch.BoundaryPath;
using WW.Math;

namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// This class skins the boundaries of a given hatch.
    /// </summary>
    public class HatchSkinner
    {
        /// <summary>
        /// Sorted in the constructor; the cursor logic below depends on that order.
        /// </summary>
        private readonly List<SkinnedVertexGroup> _skinningInfo;
        /// <summary>
        /// Shared cursor over _skinningInfo. HatchSkinner's helpers and EdgeSkinner all advance it,
        /// and each leaves it on the first group it did not use.
        /// </summary>
        private IEnumerator<SkinnedVertexGroup> _iter;
        /// <summary>
        /// Group being applied; null when the seek found no group for the current loop.
        /// </summary>
        private SkinnedVertexGroup _currentVGroup;

        public HatchSkinner(List<SkinnedVertexGroup> skinningInfo)
        {
            _skinningInfo = skinningInfo;
            // Sorts the caller's own list in place, using the groups' own comparison.
            _skinningInfo.Sort();
        }

        public void ApplySkinningTo(DxfHatch hatch)
        {
            // Assigning the field lets the helpers and EdgeSkinner reach the enumerator; it is
            // disposed when the loop over paths ends.
            using (_iter = _skinningInfo.GetEnumerator())
            {
                // Primes the cursor so Current is the first group; for an empty list Current stays
                // null and every path is skipped.
                _iter.MoveNext();
                for (int i = 0; i < hatch.BoundaryPaths.Count; ++i)
                {
                    // A path with no group is left untouched; the cursor stays on a later loop's
                    // group for a later i.
                    if ( !MoveSkinningIteratorUntil(i) )
                    {
                        continue;
                    }
                    
                    DxfHatch.BoundaryPath hatchBoundary = hatch.BoundaryPaths[i];
                    // Polyline paths are transformed here whether or not they are flagged closed.
                    if (hatchBoundary.IsPolyline)
                    {
                        TransformPolylineData(hatchBoundary.PolylineData.Vertices);
                    }
                    else if (hatchBoundary.BoundaryObjects.Count > 0)
                    {
                        foreach (DxfEntity boundaryObject in hatchBoundary.BoundaryObjects)
                        {
                            // Every boundary object gets the same groups. The cursor is therefore
                            // rewound and re-sought for each object, since the transform helpers
                            // consume the loop's groups on the first one.
                            _iter.Reset();
                            _iter.MoveNext();
                            MoveSkinningIteratorUntil(i);
                            // Objects that are neither DxfPolyline2D nor DxfLwPolyline are not
                            // transformed.
                            var polyline = boundaryObject as DxfPolyline2D;
                            if (polyline != null)
                            {
                                TransformVertex2DCollection(polyline.Vertices);
                            }
                            else
                            {
                                var lightweightPolyline = boundaryObject as DxfLwPolyline;
                                if (lightweightPolyline != null)
                                {
                                    TransformVertexCollection(lightweightPolyline.Vertices);
                                }
                            }
                        }
                    }
                    else
                    {
                        // _currentVGroup is non-null here because the seek succeeded; EdgeSkinner
                        // goes on advancing the shared cursor.
                        var edgeSkinner = new EdgeSkinner(_iter, _currentVGroup);
                        hatchBoundary.Edges.ForEach(edge => edge.Accept(edgeSkinner));
                    }
                }
            }
        }

        /// <summary>
        /// Seeks forward to the first group whose LoopIdx equals loopIdx, skipping groups of
        /// earlier loops. Example with groups for loops 0, 0, 2: after loop 0 the cursor rests on
        /// the loop-2 group. For loopIdx 1 the method returns false without moving, and for loopIdx
        /// 2 it returns true. It also returns false once the cursor is exhausted.
        /// </summary>
        private bool MoveSkinningIteratorUntil(int loopIdx)
        {
            _currentVGroup = null;
            if (_iter.Current == null)
            {
                return false;
            }
            do
            {
                _currentVGroup = _iter.Current;
                if (_currentVGroup == null || _currentVGroup.LoopIdx > loopIdx)
                {
                    _currentVGroup = null;
                    return false;
                }
                if (_currentVGroup.LoopIdx == loopIdx)
                {
                    return true;
                }
            } while (_iter.MoveNext());
            return false;
        }

        /// <summary>
        /// Applies each consecutive group of the current loop to its inclusive range and then
        /// advances; for example, Start 2, End 4 transforms vertices 2, 3 and 4. It stops at the
        /// first group of another loop, or at the end, and leaves the cursor there. An index
        /// outside the list throws.
        /// </summary>
        private void TransformPolylineData(List<Polyline.Vertex> polylineVertices)
        {
            int loopIdx = _currentVGroup.LoopIdx;
            do
            {
                Matrix4D m = _currentVGroup.AggregatedTransform.Get2DValue().Convert();
                for (int vertIdx = _currentVGroup.Start; vertIdx <= _currentVGroup.End; vertIdx++)
                {
                    polylineVertices[vertIdx].TransformMe(m);
                }
                if (!_iter.MoveNext())
                {
                    return;
                }
                _currentVGroup = _iter.Current;
            } while (_currentVGroup != null && _currentVGroup.LoopIdx == loopIdx);
        }

        /// <summary>
        /// Same walk as TransformPolylineData, for DxfVertex2D entities, using a default
        /// TransformConfig.
        /// </summary>
        private void TransformVertex2DCollection(DxfVertex2DCollection polylineVertices)
        {
            var transfoConfig = new TransformConfig();
            int loopIdx = _currentVGroup.LoopIdx;
            do
            {
                Matrix4D m = _currentVGroup.AggregatedTransform.Get2DValue().Convert();
                for (int vertIdx = _currentVGroup.Start; vertIdx <= _currentVGroup.End; vertIdx++)
                {
                    polylineVertices[vertIdx].TransformMe(transfoConfig, m);
                }
                if (!_iter.MoveNext())
                {
                    return;
                }
                _currentVGroup = _iter.Current;
            } while (_currentVGroup != null && _currentVGroup.LoopIdx == loopIdx);
        }

        private void TransformVertexCollection(DxfLwPolyline.VertexCollection polylineVertices)
        {
            int loopIdx = _currentVGroup.LoopIdx;
            do
            {
                Matrix4D m = _currentVGroup.AggregatedTransform.Get2DValue().Convert();
                // A mirror reverses turning direction, and the bulge sign encodes arc direction,
                // so the bulge is negated to keep each arc curving the way the mirrored shape
                // does.
                bool mirroring = m.FlipsOrientation();
                for (int vertIdx = _currentVGroup.Start; vertIdx <= _currentVGroup.End; vertIdx++)
                {
                    // Each vertex is copied, transformed and written back through the indexer as a
                    // new object.
                    var vertex = new DxfLwPolyline.Vertex();
                    vertex.CopyFrom(polylineVertices[vertIdx]);
                    vertex.Position = m.Transform(vertex.Position);
                    if ( mirroring )
                    {
                        vertex.Bulge = -vertex.Bulge;
                    }
                    polylineVertices[vertIdx] = vertex;
                }
                if (!_iter.MoveNext())
                {
                    return;
                }
                _currentVGroup = _iter.Current;
            } while (_currentVGroup != null && _currentVGroup.LoopIdx == loopIdx);
        }
    }

    /// <summary>
    /// Transforms the edges of one loop by counting them against the Start..End ranges of that
    /// loop's groups, moving the shared enumerator on when a range is used up.
    /// </summary>
    internal sealed class EdgeSkinner : IEdgeVisitor
    {
        private readonly IEnumerator<SkinnedVertexGroup> _iter;
        private readonly int _loopIdx;
        private SkinnedVertexGroup _currentVGroup;
        private Matrix4D _currentTrafo;
        /// <summary>
        /// Number of this loop's edges seen so far, counted across all its groups; it is the index
        /// the next edge will get.
        /// </summary>
        private int _edgeIdx;

        public EdgeSkinner(IEnumerator<SkinnedVertexGroup> iter, SkinnedVertexGroup currentVGroup)
        {
            _iter = iter;
            // The loop is fixed here; once the cursor reaches another loop's group, all further
            // edges are ignored.
            _loopIdx = currentVGroup.LoopIdx;
            _currentVGroup = currentVGroup;
            OnVertexGroupChanged();
        }

        public void Visit(LineEdge edge)
        {
            if ( ShouldProcessEdge() )
            {
                edge.TransformMe(_currentTrafo);
                AfterProcessingEdge();
            }
        }

        public void Visit(ArcEdge edge)
        {
            if ( ShouldProcessEdge() )
            {
                edge.TransformMe(_currentTrafo);
                AfterProcessingEdge();
            }
        }

        public void Visit(EllipseEdge edge)
        {
            if ( ShouldProcessEdge() )
            {
                edge.TransformMe(_currentTrafo);
                AfterProcessingEdge();
            }
        }

        public void Visit(SplineEdge edge)
        {
            if( ShouldProcessEdge() )
            {
                edge.TransformMe(_currentTrafo);
                AfterProcessingEdge();
            }
        }

        /// <summary>
        /// Counts every edge of the loop; edges before Start are counted but not
        /// transformed.
        /// </summary>
        private bool ShouldProcessEdge()
        {
            return _currentVGroup != null 
                   && _currentVGroup.LoopIdx == _loopIdx
                   && _edgeIdx++ >= _currentVGroup.Start;
        }

        private void AfterProcessingEdge()
        {
            // Runs only after a transformed edge. Example for Start 1, End 2: edge 0 only raises
            // the count, and edges 1 and 2 are transformed. After edge 2 the count is 3, past End,
            // so the next group and its matrix take over.
            if (_edgeIdx > _currentVGroup.End)
            {
                // An exhausted cursor leaves the group null, which stops all further edge
                // processing.
                _currentVGroup = _iter.MoveNext() ? _iter.Current : null;
                OnVertexGroupChanged();
            }
        }

        private void OnVertexGroupChanged()
        {
            if (_currentVGroup == null)
            {
                // The old matrix is kept but not used, because ShouldProcessEdge rejects a null
                // group.
                return;
            }
            _currentTrafo = _currentVGroup.AggregatedTransform.Get2DValue().Convert();
        }
    }
}
