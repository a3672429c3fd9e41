/*
 * Keeps an ordered list of 2D transforms and acts as a single transform. Apply feeds a point
 * through each step in list order. Get2DValue and Get3DValue fold the step matrices together,
 * starting from identity. The chain subscribes to each step's Changed event when steps are added
 * through the constructor or Append, and unsubscribes in DropLast. Any change to a step is
 * re-raised through NotifyChanged, so listeners on the chain see edits to its members. Mutating
 * methods return this so calls can be chained fluently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.Serialization.Attributes;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Transformations
{
    /// <summary>
    /// A serial chain of 2D transformations. It appears to be a single 2D transformation.
    /// </summary>
    /// <remarks>
    /// Note: 2-dim. transforms are a special case of 3d transforms, but in many cases
    /// we want to restrict us to 2-dim. transforms. Currently, this class does not
    /// derive from Transform3D, but some day it might be nice to write another base
    /// class from which Transform2D, Transform3D and this class can derive.
    /// </remarks>
    public class TransformChain2D : Transform2D, 
        IEquatable<TransformChain2D>,
        IEnumerable<Transform2D>
    {
        /// <summary>
        /// List order is application order: element 0 acts on a point first.
        /// </summary>
        [ChildAttribute("Transforms")]
        private readonly List<Transform2D> _transforms;

        /// <summary>
        /// returns the number of transforms that are chained.
        /// </summary>
        public int Count { get { return _transforms.Count; } }

        public override bool IsIdentity
        {
            // An empty chain counts as identity, because All returns true on an empty sequence.
            get { return _transforms.All(t => t.IsIdentity); }
        }

        public Transform2D this[int idx]
        {
            get { return _transforms[idx]; }
        }

        public TransformChain2D() : this(new List<Transform2D>()) { }

        public TransformChain2D(IEnumerable<Transform2D> initialTransforms)
        {
            // Copies the sequence into a private list, so later edits to the caller's collection
            // do not affect the chain; the transform objects themselves stay shared.
            _transforms = new List<Transform2D>(initialTransforms);
            foreach (var transform in _transforms) transform.Changed += OnChildTransformChanged;
        }

        public override Transform2D Inverse2D
        {
            get
            {
                // AsEnumerable selects LINQ's Reverse, because List.Reverse would reorder
                // _transforms in place. Steps are inverted in reverse order. For example,
                // [translate (1,0), scale 2] maps (0,0) to (2,0); the inverse chain [scale ½,
                // translate (-1,0)] maps (2,0) back to (0,0).
                return new TransformChain2D(_transforms.AsEnumerable().Reverse().Select(t => t.Inverse2D));
            }
        }
        public override Vect2 Apply(Vect2 point)
        {
            // Seeded with the input point, so an empty chain returns the point unchanged.
            return _transforms.Aggregate(point, (previousResult, transform) => transform.Apply(previousResult));
        }

        public override Matrix3x3 Get2DValue()
        {
            // Starts from Identity and multiplies the accumulated product by each step's matrix in
            // list order; an empty chain yields Identity.
            return _transforms.Select(t => t.Get2DValue()).Aggregate(Matrix3x3.Identity,
                                                                     (current, m) => Matrix3x3.Multiply(ref current, ref m));
        }

        public override Matrix4x4 Get3DValue()
        {
            return _transforms.Select(t => t.Get3DValue()).Aggregate(Matrix4x4.Identity,
                                                                     (current, m) => Matrix4x4.Multiply(ref current, ref m));
        }

        /// <summary>
        /// Combines all this transform's steps into a single transformation and returns it.
        /// </summary>
        public Transform2D Simplify()
        {
            // Gives a snapshot with no link to the steps, so later changes to them are not
            // reflected in the result.
            return new MatrixTransform2D(Get2DValue());
        }

        /// <summary>
        /// Clones the current object and reverses the order of the copy's transforms.
        /// </summary>
        public TransformChain2D GetReversedClone()
        {
            var clone = this.DuplicateMe();
            // Reverses only the clone's list, in place. This is not the inverse; use Inverse2D for
            // that.
            clone._transforms.Reverse();
            return clone;
        }

        public override object Duplicate(DuplicationContext context = null)
        {
            // A chain can only be duplicated with a context, so a call using the default null
            // argument always throws.
            if (context == null) throw new NotSupportedException("Cannot duplicate a transform chain without a duplication context. One more reason to remove inheritance between TransformChain2D and Transform2D!!!");
            // The new chain's constructor subscribes to the duplicated steps, not to the
            // originals.
            return new TransformChain2D(context.Duplicate(_transforms));
        }

        public TransformChain2D Append(params Transform2D[] transformations)
        {
            foreach (var transform in transformations)
            {
                _transforms.Add(transform);
                transform.Changed += OnChildTransformChanged;
            }
            // Raised once after all steps are added, even when no transforms were passed.
            NotifyChanged();
            return this;
        }
        public TransformChain2D DropLast()
        {
            // Dropping from an empty chain is an error rather than a no-op.
            if(_transforms.Count==0)
            {
                throw new  InvalidOperationException("DropLast: Count == 0!");
            }
            var lastOne = _transforms.Last();
            _transforms.RemoveAt(_transforms.Count - 1);
            // Unsubscribing stops the removed step from triggering change notifications on this
            // chain.
            lastOne.Changed -= OnChildTransformChanged;
            NotifyChanged();
            return this;
        }
        public TransformChain2D AppendTranslation(double x, double y)
        {
            return this.AppendTranslation(new Vect2(x, y));
        }
        public TransformChain2D AppendTranslation(Vect2 translation)
        {
            return Append(new Translation2D(translation));
        }
        public TransformChain2D AppendRotation(double angle)
        {
            return Append(new Rotation2D(angle));
        }
        public TransformChain2D AppendScale(double uniformScale)
        {
            return Append(new UniformScale2D(uniformScale));
        }
        public TransformChain2D AppendScale(Vect2 scale)
        {
            return Append(new Scale2D(scale));
        }
        public TransformChain2D AppendScale(double sx, double sy)
        {
            return AppendScale(new Vect2(sx, sy));
        }
        public TransformChain2D AppendScaleX(double sx)
        {
            return AppendScale(new Vect2(sx, 1.0));
        }
        public TransformChain2D AppendScaleY(double sy)
        {
            return AppendScale(new Vect2(1.0, sy));
        }
        /// <summary>
        /// Scale (-1, 1) negates the x coordinate; AppendMirrorY below negates y.
        /// </summary>
        public TransformChain2D AppendMirrorX()
        {
            return AppendScale(new Vect2(-1.0, 1.0));
        }
        public TransformChain2D AppendMirrorY()
        {
            return AppendScale(new Vect2(1.0, -1.0));
        }

        /// <summary>
        /// The parameter is ignored; any child change is re-raised as a change of the whole chain.
        /// </summary>
        private void OnChildTransformChanged(Transform t)
        {
            NotifyChanged();
        }

        public override string ToString()
        {
            var ret = new StringBuilder();
            ret.Append("TrChain2D (");
            foreach (var t in _transforms)
            {
                // Each step is followed by "->", so the text ends with an arrow, e.g. "TrChain2D
                // (A->B->)".
                ret.Append($"{t}->");
            }
            ret.Append(')');
            return ret.ToString();
        }
        #region IEquatable<TransformChain2D>

        public bool Equals(TransformChain2D other)
        {
            // Uses each step's Equals in order, so the same steps in a different order are
            // unequal.
            return other != null && _transforms.SequenceEqual(other._transforms);
        }
        public override bool Equals(object obj)
        {
            // Unlike the matrix transforms, any object castable to TransformChain2D is compared
            // here, including subclasses; other objects give null and thus false.
            return this.Equals(obj as TransformChain2D);
        }
        #endregion


        public override int GetHashCode()
        {
            // Hashes only the count and the first step. Chains equal under SequenceEqual share
            // both, so equal chains get equal hashes.
            int hash = _transforms.Count;
            if(_transforms.Count > 0)
            {
                hash = hash * 31 + _transforms[0].GetHashCode();
            }
            return hash;
        }

        #region IEnumerable

        public IEnumerator<Transform2D> GetEnumerator()
        {
            return _transforms.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _transforms.GetEnumerator();
        }
        #endregion

        public override bool GetHintIsIdentity()
        {
            // True only for an empty chain; a chain of identity steps returns false here although
            // IsIdentity is true.
            return _transforms.Count == 0;
        }
    }
}
