/*
 * A node for a containment tree of closed loops that is turned into a DXF hatch. Each node keeps
 * the loop flattened into a polygon for geometric tests, together with the source entity and its
 * original bulged vertices for output. TryMergeNode inserts a loop beneath the deepest node on the
 * same layer whose polygon contains all of its points. CreateHatch then walks the tree depth-first
 * and emits one polyline boundary path per node, alternating orientation with depth.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using WW.Math.Geometry;
using Math = System.Math;

namespace VisualDrawing.CADInterop.Commands
{
    internal class LoopTreeNode
    {
        /// <summary>
        /// Used only for containment, duplicate and orientation tests; the hatch is built from
        /// _originalVertices, so arcs keep their bulges.
        /// </summary>
        private readonly SimplePolygon2 _segmentatedLoop;
        private readonly List<LoopTreeNode> _children;
        private readonly DxfEntity _sourceEntity;
        private readonly IVertex2DCollection _originalVertices;


        public LoopTreeNode(IList<Vect2> segmentatedClosedLoop, DxfLwPolyline lwPolyline) : this(segmentatedClosedLoop, lwPolyline, lwPolyline.Vertices) {}
        public LoopTreeNode(IList<Vect2> segmentatedClosedLoop, DxfPolyline2D polyline2D) : this(segmentatedClosedLoop, polyline2D, polyline2D.Vertices) {}

        public LoopTreeNode(IList<Vect2> segmentatedClosedLoop, DxfEntity sourceEntity, IVertex2DCollection originalVertices)
        {
            // Closes the polygon by appending the first point when the ends differ; this changes
            // the caller's list.
            if (!segmentatedClosedLoop[0].ApproximateEquals(segmentatedClosedLoop[segmentatedClosedLoop.Count - 1]))
                segmentatedClosedLoop.Add(segmentatedClosedLoop[0]);
            _segmentatedLoop = SimplePolygon2.WrapVertexList(segmentatedClosedLoop);
            _children = new List<LoopTreeNode>();
            _sourceEntity = sourceEntity;
            _originalVertices = originalVertices;
        }

        /// <summary>
        /// Returns false when the candidate is on another layer, is not fully inside this loop, or
        /// duplicates an existing child. This lets the caller try other roots.
        /// </summary>
        public bool TryMergeNode(LoopTreeNode potentialDescendant, ref ApproximateComparer apx)
        {
            if (!_sourceEntity.Layer.Name.Equals(potentialDescendant._sourceEntity.Layer.Name))
                return false;

            // Children are tried first, so the candidate ends up under the deepest containing
            // loop.
            foreach (var child in _children)
            {
                if (child.TryMergeNode(potentialDescendant, ref apx))
                    return true;
            }

            // Every point must lie strictly inside under apx; a single point outside or on the
            // boundary rejects the merge.
            foreach (var vertex in potentialDescendant._segmentatedLoop.Vertices)
            {
                if (!SimplePolygon2.ContainsPointInside(_segmentatedLoop.Vertices, vertex, ref apx))
                    return false;
            }

            // A loop that matches an existing child's geometry is dropped rather than becoming a
            // second sibling.
            foreach (var child in _children)
            {
                if (child._segmentatedLoop.HasApproximateEqualGeometry(potentialDescendant._segmentatedLoop, ref apx))
                    return false;
            }

            _children.Add(potentialDescendant);
            return true;
        }

        /// <summary>
        /// Layer, line type and colour come from the root's source entity, and the handle comes
        /// from that entity's model.
        /// </summary>
        public DxfHatch CreateHatch()
        {
            var hatch = new DxfHatch()
                            {
                                Layer = _sourceEntity.Layer,
                                LineType = _sourceEntity.LineType,
                                Color = _sourceEntity.Color
                            };
            _sourceEntity.Model.SetHandle(hatch);

            FillHatch(hatch.BoundaryPaths);

            return hatch;
        }

        /// <summary>
        /// Depth 0 is marked Outermost; the paths are appended in pre-order, each parent before its
        /// children.
        /// </summary>
        public void FillHatch(IList<DxfHatch.BoundaryPath> boundaryPaths, int depth = 0)
        {
            // The first (outermost) loop has to be outwards-oriented, all inner counter-oriented
            var pline = new DxfHatch.BoundaryPath(depth == 0 ? BoundaryPathType.Outermost | BoundaryPathType.Polyline | BoundaryPathType.External : BoundaryPathType.Polyline | BoundaryPathType.External) { PolylineData = new DxfHatch.BoundaryPath.Polyline() {Closed = true}};

            // Counter-orient the loops on even depth and also orient loops on odd depth to make it the same direction as the original loop
            if (_segmentatedLoop.IsClockwise == (depth%2 == 0))
            {
                // Reversing the order moves each bulge to the other end of its segment and negates
                // it. For A, B, C with bulges bA, bB, bC, the result is C, B, A with bulges -bB,
                // -bA, -bC, where -bC covers the closing segment A to C.
                for (int i = _originalVertices.Count - 1; i >= 0; i--)
                {
                    var vertex = _originalVertices.GetIVertex2D(i).ConvertVertex();
                    if (i > 0)
                        vertex.Bulge = -_originalVertices.GetIVertex2D(i -1).Bulge;
                    else
                        vertex.Bulge = -_originalVertices.GetIVertex2D(_originalVertices.Count-1).Bulge;
                    pline.PolylineData.Vertices.Add(vertex);
                }
            }
            else
            {
                // The loop already has the wanted orientation, so the vertices are copied
                // unchanged.
                for (int i = 0; i < _originalVertices.Count; i++)
                {
                    pline.PolylineData.Vertices.Add(_originalVertices.GetIVertex2D(i).ConvertVertex());
                }
            }

            boundaryPaths.Add(pline);

            // Each level down flips the orientation test in the parity check above.
            var childDepth = depth + 1;
            foreach (var child in _children)
            {
                child.FillHatch(boundaryPaths, childDepth);
            }
            
        }
    }
}
