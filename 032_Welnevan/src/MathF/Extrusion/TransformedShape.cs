/*
 * Wraps another profile shape together with a planar transform. Evaluation goes through
 * TransformedProfileShapeManager.Instance, which evaluates BaseProfile and transforms the result.
 * Smoothing changes are forwarded to the base shape rather than stored here, so the wrapper itself
 * holds no smoothing state. Duplication goes through the DuplicationContext for both the base and
 * the transform. Equality and the hash combine the base and the transform.
 */
using System;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// A profile shape moved by a planar transform; evaluated (TransformedProfileShapeManager)
    /// as the base profile with every vertex transformed.
    /// </summary>
    [Serializable]
    public class TransformedShape : ProfileShapeBase
    {
        public IProfileShape BaseProfile { get; }

        public Transform2D Transform { get; }

        public TransformedShape(IProfileShape baseProfile, Transform2D transform)
        {
            // The base is required because evaluation, smoothing changes, equality and hashing all
            // dereference it. The transform is stored without a check.
            if (baseProfile == null) throw new ArgumentNullException("baseProfile");
            BaseProfile = baseProfile;
            Transform = transform;
        }

        public override IDefinitionManager ProfileDefinition { get { return TransformedProfileShapeManager.Instance; } }

        /// <summary>
        /// Forwards the call, so the change lands on the wrapped shape. Any other holder of that
        /// same base instance sees it as well.
        /// </summary>
        public override void ChangeSmoothing(int idx, SmoothingTechnique smoothingTechnique)
        {
            BaseProfile.ChangeSmoothing(idx, smoothingTechnique);
        }

        public override void Accept(IProfileShapeVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override IProfileShape Duplicate(DuplicationContext context)
        {
            // The base goes through context.Duplicate, and the transform is duplicated through its
            // own Duplicate with the same context and then cast back to Transform2D.
            return new TransformedShape(context.Duplicate(BaseProfile), (Transform2D)Transform.Duplicate(context));
        }

        public override bool Equals(object obj)
        {
            var other = obj as TransformedShape;
            return other != null && other.BaseProfile.Equals(BaseProfile) && other.Transform.Equals(Transform);
        }

        /// <summary>
        /// XOR of the two hashes, consistent with Equals comparing exactly these two parts.
        /// </summary>
        public override int GetHashCode() { return BaseProfile.GetHashCode() ^ Transform.GetHashCode(); }

        public override string ToString() { return string.Format("(TransformedProfile, base:{0}, transform:{1})", BaseProfile, Transform); }
    }
}
