/*
 * Holds an ordered chain of planar transforms in a stack, so the last one pushed sits on top and
 * comes first when enumerated. Point mapping, matrix building, printing and equality all walk the
 * transforms in that top-first order. The fluent Push methods return the same instance so that
 * calls can be chained. Simplify, which the conversion interface also uses, collapses the chain
 * into one matrix transform.
 */
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using System;
using System.Collections;
using System.Text;
using Welnevan.Math.LinearAlgebra;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.MathF.Transformations {
    /// <summary>
    /// Uses the so called pull transformation
    /// </summary>
    public class Transform2DStack : IEquatable<Transform2DStack>, IEnumerable<Transform2D>, ITransform2DConvertible, IDuplicatable
    {
        /// <summary>
        /// Enumerating the stack runs from the most recently pushed item down to the first one
        /// pushed.
        /// </summary>
        [Child("Transforms")]
        private readonly Stack<Transform2D> _transforms;

        Transform2D ITransform2DConvertible.ToTransform2D() {
            return Simplify();
        }

        public int Count {
            get {
                return _transforms.Count;
            }
        }

        public bool IsIdentity {
            get {
                // Checks each element's own approximate identity, and an empty stack yields true
                // because All over no elements is true.
                return _transforms.All(t => t.IsIdentity);
            }
        }

        public Transform2DStack() {
            _transforms = new Stack<Transform2D>();
        }
        /// <summary>
        /// The Stack constructor pushes the items in the order they are enumerated, so the last
        /// item of the sequence ends up on top and is applied first.
        /// </summary>
        public Transform2DStack(IEnumerable<Transform2D> initialTransforms) {
            _transforms = new Stack<Transform2D>(initialTransforms);
        }

        public Vect2 Apply(Vect2 point) {
            // The point passes through each transform top first: after PushTranslation(1, 0) and
            // then PushScale(2), the point (1, 1) is scaled to (2, 2) and then moved to (3, 2).
            return _transforms.Aggregate(point, (Vect2 previousResult, Transform2D transform) => {
                return transform.Apply(previousResult);
            });
        }

        /// <summary>
        /// Get the transform value
        /// </summary>
        public Matrix3x3 Get2DValue() {
            // Starts from the identity and multiplies each transform's matrix onto the running
            // product in top-first order, so an empty stack returns Identity.
            return _transforms.
                Select(t => t.Get2DValue()).
                Aggregate(Matrix3x3.Identity, (current, m) => {
                    return Matrix3x3.Multiply(ref current, ref m);
                });
        }

        public Matrix4x4 Get3DValue() {
            return _transforms.
                Select(t => t.Get3DValue()).
                Aggregate(Matrix4x4.Identity, (current, m) => {
                    return Matrix4x4.Multiply(ref current, ref m);
                });
        }

        /// <summary>
        /// Merges 
        /// </summary>
        public Transform2D Simplify() {
            // Builds a new matrix transform from the current product on each call, so later pushes
            // do not change a transform that was already returned.
            return new MatrixTransform2D(Get2DValue());
        }

        #region IDuplicatable implementation

        public object Duplicate(DuplicationContext context) {
            // The duplicated sequence is enumerated top-first, so it is reversed before the
            // constructor pushes it again, keeping the copy's order equal to the original.
            return new Transform2DStack(Enumerable.Reverse<Transform2D>(context.Duplicate(_transforms)));
        }

        #endregion
        
        public Transform2DStack Push(params Transform2D[] transformations) {
            // Arguments are pushed from left to right, so the last argument ends on top and Apply
            // uses it first.
            foreach(Transform2D t in transformations) {
                _transforms.Push(t);
            }

            return this;
        }
        /// <summary>
        /// Drops the last pushed transformation. It has no influence on the application of the new transformations
        /// </summary>
        public Transform2DStack DropLast() {
            // Popping an empty Stack would also throw, but this check gives a message that names
            // the method.
            if(_transforms.Count == 0) {
                throw new InvalidOperationException("DropLast: Count == 0!");
            }
            _transforms.Pop();
            return this;
        }
        #region Transformations

        public Transform2DStack PushTranslation(double x, double y) {
            return PushTranslation(new Vect2(x, y));
        }

        public Transform2DStack PushTranslation(Vect2 translation) {
            return Push(new Translation2D(translation));
        }

        public Transform2DStack PushRotation(double angle) {
            return Push(new Rotation2D(angle));
        }

        public Transform2DStack PushScale(double uniformScale) {
            return Push(new UniformScale2D(uniformScale));
        }

        public Transform2DStack PushScale(Vect2 scale) {
            return Push(new Scale2D(scale));
        }

        public Transform2DStack PushScale(double sx, double sy) {
            return PushScale(new Vect2(sx, sy));
        }

        public Transform2DStack PushScaleX(double sx) {
            return PushScale(new Vect2(sx, 1));
        }

        public Transform2DStack PushScaleY(double sy) {
            return PushScale(new Vect2(1, sy));
        }

        public Transform2DStack PushMirrorX() {
            // Negates the x coordinate and keeps y.
            return PushScale(new Vect2(-1, 1));
        }

        public Transform2DStack PushMirrorY() {
            return PushScale(new Vect2(1, -1));
        }

        #endregion

        public override string ToString() {
            StringBuilder b = new StringBuilder();

            b.Append("Tr2DStack (");
            foreach(Transform2D tr in _transforms) {
                b.Append(String.Format("{0}->", tr));
            }

            b.Append(')');

            return b.ToString();
        }
        #region IEquatable<Transform2DStack> implementation

        public bool Equals(Transform2DStack other) {
            // Compares element by element in top-first order using each transform's Equals, so the
            // same transforms pushed in a different order are unequal.
            return other != null && _transforms.SequenceEqual(other._transforms);
        }

        #endregion

        public override int GetHashCode() {
            // Uses only the count and the top element, and SequenceEqual requires both to match,
            // so equal stacks get equal hashes.
            int hash = _transforms.Count;
            if(_transforms.Count > 0) {
                hash = hash * 31 + _transforms.Peek().GetHashCode();
            }
            return hash;
        }

        #region IEnumerable implementation

        public IEnumerator<Transform2D> GetEnumerator() {
            return _transforms.GetEnumerator();
        }

        #endregion

        #region IEnumerable implementation

        IEnumerator IEnumerable.GetEnumerator() {
            return _transforms.GetEnumerator();
        }

        #endregion

        public bool GetHintIsIdentity() {
            // Unlike IsIdentity, this hint is true only for an empty stack, so a stack holding
            // only identity transforms returns false.
            return _transforms.Count == 0;
        }
    }
}
