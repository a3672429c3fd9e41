/*
 * Collects picking hits for a world-space ray against scene leaves. Meshes and 3D polylines are
 * tested in local space, with the ray mapped by the inverse of the accumulated 3D transform.
 * Dimensions, labels, 2D overlay polylines and parametric shapes are tested in viewport space
 * against the ray start projected to the screen. Every visit enters the node on the traversal
 * context, returns early when the leaf cannot be picked, and leaves the node on every path out.
 * VisitScene stores the scene's object context, which TryGetContourPolygon needs to evaluate
 * polygon profiles. Hits pile up in a list, and GetSingleHit picks the nearest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.MathF;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Welnevan.VisualModeler3.Shapes;
using Welnevan.VisualModeler3.Utils;
using AABB2 = Welnevan.Math.Geometry.AABB2;
using Matrix3x3 = Welnevan.Math.LinearAlgebra.Matrix3x3;
using Matrix4F = Welnevan.MathF.LinearAlgebra.Matrix4F;
using LineSegment2 = Welnevan.Math.Geometry.LineSegment2;
using PlaneF = Welnevan.MathF.Geometry.PlaneF;
using RayF = Welnevan.MathF.Geometry.RayF;
using Transform2D = Welnevan.MathF.Transformations.Transform2D;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using Vect2F = Welnevan.MathF.LinearAlgebra.Vect2F;
using Vect3F = Welnevan.MathF.LinearAlgebra.Vect3F;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    class PickNodesVisitor : PickVisitorBase
    {
        private readonly ICamera _camera;
        private RayF _rayInWorld;

        private IObjectContext _provider;

        /// <summary>
        /// Returns null when nothing was hit. Otherwise the seed distance of infinity lets the
        /// first hit win, and the strict comparison keeps the earlier of two hits at equal
        /// distance.
        /// </summary>
        public Hit GetSingleHit()
        {
            if (_hitz.Count == 0)
            {
                return null;
            }

            var closest = new Hit(null, float.PositiveInfinity);
            foreach (var hit in _hitz)
            {
                if (hit.Distance < closest.Distance)
                {
                    closest = hit;
                }
            }
            return closest;
        }

        public PickNodesVisitor(RayF rayInWorld, ICamera camera, VisualNode pickingRoot, bool ignoreVisibilityProperty, Func<LeafNode, bool> leafFilter = null)
            : base(pickingRoot, ignoreVisibilityProperty, leafFilter)
        {
            _camera = camera;
            _rayInWorld = rayInWorld;
        }

        public override void VisitScene(VisualScene scene)
        {
            _provider = scene.ObjectContext;
            base.VisitScene(scene);
        }

        public override void VisitPrimitive(VisualPrimitive primitive)
        {
            _context.EnterNode(primitive);
            if (!CanPickLeaf(primitive))
            {
                _context.LeaveNode();
                return;
            }

            // The ray is brought into the primitive's local space, so the hit distance is measured
            // in local units from the local ray start.
            var reverse = (Matrix4F)_context.TransformStack3D.CurrentProduct.Inverse;
            var rayLocal = Matrix4F.HomogeneTransform(ref _rayInWorld, ref reverse);

            Vect3F point;
            if (primitive.Geometry.Mesh.Instersect(rayLocal, out point))
            {
                var hit = new Hit(primitive, Vect3F.Distance(ref rayLocal.Start, ref point));
                _hitz.Add(hit);
            }
            _context.LeaveNode();
        }

        public override void VisitDimension(Dimension dimension)
        {
            _context.EnterNode(dimension);

            if (!CanPickLeaf(dimension))
            {
                _context.LeaveNode();
                return;
            }

            // The projected ray start serves as the pointer position in viewport coordinates.
            var a = _presentationAdapter.ProjectToViewport(_rayInWorld.Start);
            var d1 = _presentationAdapter.ProjectToViewport(dimension.Start);
            var d2 = _presentationAdapter.ProjectToViewport(dimension.End);

            var lineSegment = new Math.Geometry.LineSegment2(d1, d2);
            // A pointer within 4 viewport units of the projected dimension line counts as a hit.
            // Dimensions always get distance 0, and the text-box test below can add a second hit
            // for the same dimension.
            if (lineSegment.Distance(a) < 4)
            {
                var hit = new Hit(dimension, 0f);
                _hitz.Add(hit);
            }

            var textViewport = _presentationAdapter.MeasureString(dimension.Text, dimension.FontId);
            // The measured text box is centred on the screen projection of the dimension's
            // midpoint.
            var origoViewport = _presentationAdapter.ProjectToViewport((dimension.Start + dimension.End) * 0.5f);
            var textBox = new AABB2F(origoViewport - textViewport * 0.5f, origoViewport + textViewport * 0.5f);
            if (textBox.Contains(a, 1f))
            {
                var hit = new Hit(dimension, 0f);
                _hitz.Add(hit);
            }

            _context.LeaveNode();
        }

        public override void VisitLabel(Label label)
        {
            _context.EnterNode(label);

            // Leaves in a billboard group are skipped when IsBillboardBehindNearPlane reports
            // true.
            if (!CanPickLeaf(label) || IsBillboardBehindNearPlane())
            {
                _context.LeaveNode();
                return;
            }

            var a = _presentationAdapter.ProjectToViewport(_rayInWorld.Start);
            var textViewport = _presentationAdapter.MeasureString(label.Text, label.FontId);
            // Without a billboard group, the label is placed relative to the viewport origin and
            // its hit distance is 0.
            var billboardPos = _billboardGroup != null ? _billboardGroup.Position : (Vect3F?)null;
            var cameraToBillboardDist = _billboardGroup != null ? (_billboardGroup.Position - _rayInWorld.Start).Length : 0f;
            var billboardOnScreen = billboardPos != null ? _presentationAdapter.ProjectToViewport(billboardPos.Value) : Vect2F.Zero;

            AABB2F textboxScreen;
            // With an x-direction overload, the text box is rotated to follow the projected
            // direction. Otherwise it stays axis-aligned.
            if (_billboardGroup?.XDirOverload != null)
            {
                // Billboard with XDir-Info
                var billboardTransform = label.Transform.Get2DValue();
                // The label's own 2D transform is shifted by the billboard's screen position.
                billboardTransform.m31 += billboardOnScreen.x;
                billboardTransform.m32 += billboardOnScreen.y;

                var billboardXDir = _billboardGroup.XDirOverload.Value;
                var xDirOnScreen = _presentationAdapter.ProjectToViewport(billboardXDir);
                var xDirOnScreenCentered = billboardOnScreen - xDirOnScreen;

                // This is the counterclockwise angle from the screen x axis to the vector running
                // from the projected x direction to the billboard point.
                var enclosingAngle = Vect2F.EnclosingAngleCounterClockwise(Vect2F.UnitX, xDirOnScreenCentered);

                float dxx = 0;
                float dyy = 0;
                var cosPhi = (float)System.Math.Cos(enclosingAngle);
                var sinPhi = (float)System.Math.Sin(enclosingAngle);
                // Center and BottomCenter shift the origin back along the rotated text axis by
                // half the width, and across it by half or all of the height. They store that
                // shift in dxx and dyy, then share the TopLeft code. For example, at angle 0 with
                // size (w, h), Center moves the origin by (-w/2, -h/2) and stores dxx = w/2, dyy =
                // h/2.
                switch (label.PositioningOrigo)
                {
                    case PositioningOrigo.Center:
                        {
                            var dx = cosPhi * textViewport.x / 2;
                            var dy = sinPhi * textViewport.x / 2;
                            billboardTransform.m31 -= dx;
                            billboardTransform.m32 -= dy;

                            var dx2 = sinPhi * textViewport.y / 2;
                            var dy2 = cosPhi * textViewport.y / 2;
                            billboardTransform.m31 += dx2;
                            billboardTransform.m32 -= dy2;

                            dxx = dx - dx2;
                            dyy = dy + dy2;

                            goto case PositioningOrigo.TopLeft;
                        }
                    case PositioningOrigo.BottomCenter:
                        {
                            var dx = cosPhi * textViewport.x * 0.5f;
                            var dy = sinPhi * textViewport.x * 0.5f;
                            billboardTransform.m31 -= dx;
                            billboardTransform.m32 -= dy;

                            var dx2 = sinPhi * textViewport.y;
                            var dy2 = cosPhi * textViewport.y;
                            billboardTransform.m31 += dx2;
                            billboardTransform.m32 -= dy2;

                            dxx = dx - dx2;
                            dyy = dy + dy2;

                            goto case PositioningOrigo.TopLeft;
                        }
                    case PositioningOrigo.TopLeft:
                        // For angles in (π/2 + 0.3, 3π/2 - 0.3] the text is turned a further π and
                        // the origin moves by twice the stored shift. For TopLeft that shift is
                        // zero, so only the angle changes.
                        if (System.Math.PI / 2 + 0.3 < enclosingAngle && enclosingAngle <= (System.Math.PI / 2 + System.Math.PI) - 0.3)
                        {
                            enclosingAngle += (float)System.Math.PI;
                            billboardTransform.m31 += 2*dxx;
                            billboardTransform.m32 += 2*dyy;
                        }
                        billboardTransform = Matrix3x3.CreateRotation(enclosingAngle) * billboardTransform;
                        var textBox = new SimplePolygon2(new Vect2(0, 0), new Vect2(textViewport.x, 0),
                                                             new Vect2(textViewport.x, textViewport.y), new Vect2(0, textViewport.y));
                        textBox.Transform(ref billboardTransform);
                        // The axis-aligned bounding box of the rotated rectangle is tested, so its
                        // corners outside the rotated text also count.
                        textboxScreen = (AABB2F)textBox.BoundingBox;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // No XDir
                var transform = (Vect2F)label.Transform.Translation;

                // 2d positioning origo of text
                switch (label.PositioningOrigo)
                {
                    // Example with screen origin (100, 50) and text size (40, 10): Center gives
                    // (80, 45)–(120, 55), TopLeft gives (100, 50)–(140, 60), and BottomCenter
                    // gives (80, 40)–(120, 50).
                    case PositioningOrigo.Center:
                        textboxScreen = new AABB2F(billboardOnScreen + transform - textViewport * 0.5f, billboardOnScreen + transform + textViewport * 0.5f);
                        break;
                    case PositioningOrigo.TopLeft:
                        textboxScreen = new AABB2F(billboardOnScreen + transform, billboardOnScreen + transform + textViewport);
                        break;
                    case PositioningOrigo.BottomCenter:
                        textboxScreen = new AABB2F(
                            new Vect2F(billboardOnScreen.x + transform.x - textViewport.x * 0.5f,
                                       billboardOnScreen.y + transform.y - textViewport.y),
                            new Vect2F(billboardOnScreen.x + transform.x + textViewport.x * 0.5f,
                                       billboardOnScreen.y + transform.y));
                        break;
                    // Any other positioning value is boxed like Center.
                    default:
                        textboxScreen = new AABB2F(billboardOnScreen + transform - textViewport * 0.5f, billboardOnScreen + transform + textViewport * 0.5f);
                        break;
                }
            }

            if (textboxScreen.Contains(a, 1f))
            {
                // The hit distance is the distance from the ray start to the billboard, or 0
                // without a group.
                var hit = new Hit(label, cameraToBillboardDist);
                _hitz.Add(hit);
            }

            _context.LeaveNode();
        }

        public override void VisitOverlayPolyLine2D(OverlayPolyLine2D overlayPolyLine2D)
        {
            _context.EnterNode(overlayPolyLine2D);

            if (!CanPickLeaf(overlayPolyLine2D) || IsBillboardBehindNearPlane())
            {
                _context.LeaveNode();
                return;
            }

            var mousepos = (Vect2)_presentationAdapter.ProjectToViewport(_rayInWorld.Start);
            var cameraToBillboardDist = _billboardGroup != null ? (_billboardGroup.Position - _rayInWorld.Start).Length : 0f;
            // The helper returns the polyline already in viewport coordinates, so it can be
            // compared directly with the pointer position.
            var worldCoordPolyline = SceneVisitiorUtils.GetWorldCoordinateOverlayPolyline2D(overlayPolyLine2D, _billboardGroup, _presentationAdapter);

            switch (overlayPolyLine2D.DrawMode)
            {
                case DrawMode.Open:
                    var lineSegments = PresentationUtils.ToPolylineSegments(worldCoordPolyline, false);
                    // An open polyline is hit when the pointer lies within 1 unit of any segment.
                    if (lineSegments.Any(segment => segment.ContainsPoint(mousepos, 1d)))
                    {
                        var hit = new Hit(overlayPolyLine2D, cameraToBillboardDist);
                        _hitz.Add(hit);
                    }
                    break;

                case DrawMode.Closed:
                    var box = new AABB2(worldCoordPolyline);
                    // For a closed polyline, the cheap bounding-box test runs first, and the exact
                    // containment test only runs when it passes.
                    if (box.Contains(mousepos, 1d) && new SimplePolygon2(worldCoordPolyline).ContainsPoint(mousepos))
                    {
                        var hit = new Hit(overlayPolyLine2D, cameraToBillboardDist);
                        _hitz.Add(hit);
                    }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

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

            // The comparer is passed by reference into every interval test below.
            var c = new ApproximateComparerF(7);
            var distances = new List<float>();

            var reverse = (Matrix4F)_context.TransformStack3D.CurrentProduct.Inverse;
            var rayLocal = Matrix4F.HomogeneTransform(ref _rayInWorld, ref reverse);

            // Clipping against the camera's near plane can split the polyline into several pieces,
            // and each piece is tested on its own.
            var polylines = PresentationUtils.ClipPolylineWithNearPlane(overlayPolyLine3D.Points,
                                                                        overlayPolyLine3D.DrawMode == DrawMode.Closed,
                                                                        _presentationAdapter.Canvas.Camera);

            foreach (var polyline in polylines)
            {
                // Only consecutive point pairs are tested, so a piece with fewer than two points
                // adds nothing.
                for (int i = 0; i < polyline.Length - 1; i++)
                {
                    var interval = IntersectionUtilF.IntersectInterval(rayLocal, polyline[i], polyline[i + 1], ref c);
                    if (!interval.IsEmpty())
                    {
                        // The interval's minimum is this segment's distance along the local ray,
                        // and the smallest over all segments becomes the hit distance.
                        distances.Add(interval.Min);
                    }
                }
            }

            if (distances.Count > 0)
            {
                var hit = new Hit(overlayPolyLine3D, distances.Min());
                _hitz.Add(hit);
            }

            _context.LeaveNode();
        }

        public override void VisitParametericShape<TGeometryParameters, TTransform>(ParametricShape<TGeometryParameters, TTransform> shape)
        {
            _context.EnterNode(shape);

            if (!CanPickLeaf(shape) || IsBillboardBehindNearPlane())
            {
                _context.LeaveNode();
                return;
            }

            SimplePolygon2 shapePoly;
            // Shapes whose parameters are neither PolyParameters nor RectangleParameters can never
            // be hit.
            if (!TryGetContourPolygon(shape.GeometryParameters, out shapePoly))
            {
                _context.LeaveNode();
                return;
            }

            Transform2D trafo2d;
            // When no world transform is available, the contour is tested in its own coordinates
            // against the screen position.
            if (SceneVisitiorUtils.TryGetWorldTransform(_billboardGroup, _presentationAdapter, out trafo2d))
            {
                Matrix3x3 mat = trafo2d.Get2DValue();
                shapePoly.Transform(ref mat);
            }

            var mousepos = (Vect2)_presentationAdapter.ProjectToViewport(_rayInWorld.Start);
            if (shapePoly.ContainsPoint(mousepos))
            {
                var cameraToBillboardDist = _billboardGroup != null ? (_billboardGroup.Position - _rayInWorld.Start).Length : 0f;
                var hit = new Hit(shape, cameraToBillboardDist);
                _hitz.Add(hit);
            }

            _context.LeaveNode();
        }

        /// <summary>
        /// Evaluates a polygon profile against the object context stored in VisitScene, or builds a
        /// rectangle from the width and height. For any other parameter type it returns false with
        /// a null polygon.
        /// </summary>
        private bool TryGetContourPolygon(SceneObjectParameters geometryParameters, out SimplePolygon2 contourPolygon)
        {
            contourPolygon = null;

            var polyParameters = geometryParameters as PolyParameters;
            if (polyParameters != null)
            {
                var profile = polyParameters.Profile.EvaluateProfile(_provider);
                contourPolygon = profile.Contour.GetSimplePolygon();
                return true;
            }

            var rectangleParameters = geometryParameters as RectangleParameters;
            if (rectangleParameters != null)
            {
                contourPolygon = Math.Utils.SimplePolygon2s.Rectangle(rectangleParameters.Width, rectangleParameters.Height);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The view direction the base class asks for comes from the camera's look direction.
        /// </summary>
        protected override Vect3F GetViewDirectionInWorld()
        {
            return _camera.LookDirection;
        }
    }
}
