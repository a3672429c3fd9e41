/*
 * Collects scene leaves that fall under a 2D selection rectangle in viewport coordinates, either
 * touching it or lying entirely inside it, depending on the Inclusion mode. Mesh primitives are
 * first screened by projecting their mesh bounding-box corners, then tested exactly against the
 * mesh. Overlay polylines are projected to the viewport, split into segments and tested segment by
 * segment. Each visit brackets its work with EnterNode and LeaveNode on the shared pick context,
 * including every early return, and each match is added to the hit list with distance 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Welnevan.VisualModeler3.Utils;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    internal class LassoVisitor: PickVisitorBase
    {
        private readonly AABB2F _rect;
        private readonly Inclusion _inclusion;
        private readonly IRenderData _viewPort;

        /// <summary>
        /// Inclusion defaults to Touched; Within demands full containment.
        /// </summary>
        public LassoVisitor(AABB2F rect, IRenderData viewPort, VisualNode pickingRoot, bool ignoreVisibilityProperty, Func<LeafNode, bool> leafFilter = null, Inclusion inclusion = Inclusion.Touched) : base(pickingRoot, ignoreVisibilityProperty, leafFilter)
        {
            _rect = rect;
            _viewPort = viewPort;
            _inclusion = inclusion;
        }

        public override void VisitPrimitive(VisualPrimitive primitive)
        {
            _context.EnterNode(primitive);
            if (!CanPickLeaf(primitive))
            {
                _context.LeaveNode(); return;
            }
            // The projected box only screens out primitives whose footprint misses the rectangle;
            // survivors still go through the exact mesh test for the chosen mode.
            if (IsBoundingBoxInsideRectangle(primitive))
            {
                if (_inclusion == Inclusion.Touched)
                {
                    if (primitive.Geometry.Mesh.Intersect(_rect, (Matrix4F)_context.TransformStack3D.CurrentProduct, _viewPort, ref _apx))
                    {
                        var hit = new Hit(primitive, 0.0f);
                        _hitz.Add(hit);
                    }
                }
                else // Inclusion == Within
                {
                    if (primitive.Geometry.Mesh.IncludedIn(_rect, (Matrix4F)_context.TransformStack3D.CurrentProduct, _viewPort, ref _apx))
                    {
                        var hit = new Hit(primitive, 0.0f);
                        _hitz.Add(hit);
                    }
                }
            }
            _context.LeaveNode();
        }

        public override void VisitOverlayPolyLine2D(OverlayPolyLine2D overlayPolyLine2D)
        {
            _context.EnterNode(overlayPolyLine2D);
            // Billboarded 2D overlays behind the near plane are skipped before their world
            // coordinates are computed.
            if (!CanPickLeaf(overlayPolyLine2D) || IsBillboardBehindNearPlane())
            {
                _context.LeaveNode();
                return;
            }
            var pts = overlayPolyLine2D.GetWorldCoordinateOverlayPolyline2D(_billboardGroup, _presentationAdapter);
            HitOverlayPolyLine(overlayPolyLine2D, pts);
            _context.LeaveNode();
        }

        public override void VisitOverlayPolyLine3D(OverlayPolyLine3D overlayPolyLine3D)
        {
            _context.EnterNode(overlayPolyLine3D);
            if (!CanPickLeaf(overlayPolyLine3D))
            {
                _context.LeaveNode();
                return;
            }
            var viewProj = (Matrix4F)_context.TransformStack3D.CurrentProduct;
            // Clipping against the camera near plane can split one polyline into several pieces.
            // The loop stops at the first piece that hits, so the shape is added at most once.
            foreach (var polyline in overlayPolyLine3D.Points.ClipPolylineWithNearPlane(overlayPolyLine3D.DrawMode == DrawMode.Closed, _presentationAdapter.Canvas.Camera))
            {
                var allPts = _presentationAdapter.Canvas.ProjectAllToViewport(polyline, ref viewProj);
                if (HitOverlayPolyLine(overlayPolyLine3D, Vect2F.ToVect2Array(allPts)))
                    break;
            }
            _context.LeaveNode();
        }

        private bool HitOverlayPolyLine(OverlayShape overlayPolyLine, Math.LinearAlgebra.Vect2[] projectedPoints)
        {
            var lines = projectedPoints.ToPolylineSegments(overlayPolyLine.DrawMode == DrawMode.Closed);
            
            switch (_inclusion)
            {
                case Inclusion.Touched:
                    // A segment touches when it lies inside the rectangle or crosses its outline.
                    if (lines.Any(line => _rect.ContainsSegment(line, ref ApproximateComparerF.Default) || _rect.IntersectsContour(line, ref ApproximateComparer.Default)))
                    {
                        _hitz.Add(new Hit(overlayPolyLine, 0.0f));
                        return true;
                    }
                    break;
                // lines.Any() is needed because All over an empty segment list is true, which
                // would count a polyline with no segments as inside.
                case Inclusion.Within:
                    // With Within, every segment has to be inside the rectangle to add a hit.
                    if (lines.Any() && lines.All(line => _rect.ContainsSegment(line, ref ApproximateComparerF.Default)))
                    {
                        _hitz.Add(new Hit(overlayPolyLine, 0.0f));
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Checks overlap of the projected box with the rectangle, not containment, and returns
        /// true when the primitive has no box.
        /// </summary>
        bool IsBoundingBoxInsideRectangle(VisualPrimitive primitive)
        {
            if (!primitive.HasBoundingBox)
                return true;

            var bbrect = new AABB2F(ProjectBBCorners(primitive));
            return _rect.Intersect(ref bbrect);
        }

        IEnumerable<Vect2F> ProjectBBCorners(VisualPrimitive primitive)
        {
            Matrix4F viewProj = (Matrix4F)_context.TransformStack3D.CurrentProduct;
            // The corners come from the mesh's own box and reach the viewport through the current
            // product transform, the same one the exact mesh test uses.
            return _viewPort.ProjectAllToViewport(primitive.Geometry.Mesh.BoundingBox.Corners, ref viewProj);
        }

        protected override Vect3F GetViewDirectionInWorld()
        {
            return _viewPort.Camera.LookDirection;
        }
    }
}
