/*
 * Describes a prism that runs in 3D from a start point to an end point, and builds the scene
 * primitive for it. The two-point constructor fixes the length and a placement transform. The
 * other constructors then add start and end cutting planes, move them into the prism's local frame
 * through the inverse of that transform, and check them with CheckNormals. GetPrismNode returns a
 * plain Prism when no planes were set and a TruncatedPrism otherwise.
 */
using System;
using Welnevan.DebugUtils;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils.SceneBuilding {
    public class PrismPlacement {
        /// <summary>
        /// Each cutting plane's normal is the average of two vectors: the unit direction to the
        /// neighbouring point and the outward axis direction. This bisects the joint angle. For
        /// example, a beforePoint straight behind start gives (-d - d) * 0.5 = -d, which is a
        /// square cut.
        /// </summary>
        public PrismPlacement(Vect3 beforePoint, Vect3 start, Vect3 end, Vect3 afterPoint) : this(start, end) {
            Vect3 dirBefore = beforePoint - start;
            dirBefore.NormalizeInplace();

            Vect3 inDirNorm = (end - start).Normalized;

            dirBefore = (dirBefore - inDirNorm) * 0.5;
            _startPlane = new Plane3(start, dirBefore);


            Vect3 dirAfter = afterPoint - end;
            dirAfter.NormalizeInplace();

            dirAfter = (dirAfter + inDirNorm) * 0.5;
            _endPlane = new Plane3(end, dirAfter);

            // The planes are built in world space, so they must be moved into the local frame
            // before CheckNormals reads their z components.
            Matrix4x4 backToOrigin = _transform.GetValue().Inverse;
            _startPlane.TransformInplace(ref backToOrigin);
            _endPlane.TransformInplace(ref backToOrigin);

            CheckNormals();
        }

        /// <summary>
        /// Throws when the z component of either plane's local normal is approximately zero, which
        /// the message treats as a vertical plane that cannot truncate the prism.
        /// </summary>
        private void CheckNormals() {
            if (ApproximateComparer.Default.IsZero(_startPlane.Normal.z) || ApproximateComparer.Default.IsZero(_endPlane.Normal.z)) {
                throw new Exception("Invalid PrismPlacement for TruncatedPrism! Cannot truncate a prism with a vertical plane.");
            }
        }

        /// <summary>
        /// When endPlaneNormal matches the axis direction and startPlaneNormal matches its reverse,
        /// the planes stay null and a plain prism results. Otherwise both planes are set, moved
        /// into the local frame and checked.
        /// </summary>
        public static PrismPlacement FromStartEndAndNormals(Vect3 start, Vect3 startPlaneNormal, Vect3 end, Vect3 endPlaneNormal) {
            PrismPlacement pp = new PrismPlacement(start, end);

            Vect3 unscaledDist = end - start;
            if (!(ApproximateComparer.Default.SameNormalsSafe(endPlaneNormal, unscaledDist) && ApproximateComparer.Default.SameNormalsSafe(startPlaneNormal, -unscaledDist))) {
                pp._startPlane = new Plane3(start, startPlaneNormal);
                pp._endPlane = new Plane3(end, endPlaneNormal);

                Matrix4x4 backToOrigin = pp._transform.GetValue().Inverse;
                pp._startPlane.TransformInplace(ref backToOrigin);
                pp._endPlane.TransformInplace(ref backToOrigin);

                pp.CheckNormals();
            }

            return pp;
        }

        /// <summary>
        /// Assumes start and end differ, since the direction is scaled by 1 / _distance before the
        /// transform is built from it.
        /// </summary>
        public PrismPlacement(Vect3 start, Vect3 end) {
            Vect3 diff = end - start;
            _distance = diff.Length;
            diff.Scale(1.0 / _distance);
            _transform = CompositeTransform3D.Create(ref start, ref diff);
        }

        public PrismPlacement OrientXTowards(Vect3 xDirection) {
            return this;
        }

        public PrismPlacement OrientYTowards(Vect3 yDirection) {
            return this;
        }

        /// <summary>
        /// Both planes null gives a plain Prism, and exactly one plane set fails the expectations
        /// below. The end plane is passed before the start plane.
        /// </summary>
        public VisualPrimitive GetPrismNode(IProfileShape shape, params IVisualMaterial[] materials) {
            if (_startPlane == null && _endPlane == null) {
                return new Prism(new PrismParameters(shape, _distance), _transform, materials);
            }

            Expect.ShouldNotBeNull(_startPlane, "");
            Expect.ShouldNotBeNull(_endPlane, "");

            return new TruncatedPrism(new TruncatedPrismParameters(shape, _endPlane, _startPlane), _transform, materials);
        }

        public override string ToString() {
            if (_startPlane != null && _endPlane != null) {
                return string.Format("Distance: {0}, Trans: {1}, StartPlane: {2}, EndPlane: {3}", _distance, _transform, _startPlane, _endPlane);
            }

            return string.Format("Distance: {0}, Trans: {1}", _distance, _transform);
        }

        private readonly double _distance;
        private Plane3 _startPlane;
        private Plane3 _endPlane;
        private readonly CompositeTransform3D _transform;
    }
}
