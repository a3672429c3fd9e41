using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Skinning
{
    /// <summary>
    /// Maps a joint to a animation channel. The animation function must be defined between 0 and 1,
    /// it gets *not* clamped.
    /// </summary>
    public class Animation2
    {
        private readonly Dictionary<Joint2, AnimationChannel2> _channels;

        public Animation2()
        {
            _channels = new Dictionary<Joint2, AnimationChannel2>();
        }

        public Animation2(IEqualityComparer<Joint2> jointComparer)
        {
            _channels = new Dictionary<Joint2, AnimationChannel2>(jointComparer);
        }

        public bool AffectsJoint(Joint2 joint)
        {
            return _channels.ContainsKey(joint);
        }

        public void UpdateChannel(Joint2 joint, AnimationChannel2 channel)
        {
            if (channel == null) throw new ArgumentNullException("channel");
            _channels[joint] = channel;
        }

        public Matrix3x3 ApplyTo(Joint2 joint, double interpolationParameter = 0.0)
        {
            AnimationChannel2 channel;
            return _channels.TryGetValue(joint, out channel)
                ? channel.ApplyTo(joint, interpolationParameter)
                : joint.RelativeToParent;
        }
    }

    /// <summary>
    /// Just an interface so we can satisfy our need for polymorphism - compositon over inheritance.
    /// </summary>
    public abstract class AnimationChannel2
    {
        public abstract Matrix3x3 ApplyTo(Joint2 joint, double interpolationParameter);
    }

    public class RotationAnimation2 : AnimationChannel2
    {
        public double Angle { get; private set; }

        public RotationAnimation2(double angle)
        {
            Angle = angle;
        }

        /// <summary>
        /// Linear in t: t = 0 gives no rotation and t = 0.5 gives half of Angle. Values of t
        /// outside 0..1 overshoot.
        /// </summary>
        private double InterpolateAngle(double t)
        {
            return t*Angle;
        }

        public override Matrix3x3 ApplyTo(Joint2 joint, double interpolationParameter)
        {
            var rotMat = Matrix3x3.CreateRotation(InterpolateAngle(interpolationParameter));
            // The rotation is applied before the joint's bind transform, so the joint turns about
            // its own origin and is not orbited around its parent.
            return rotMat*joint.RelativeToParent;
        }
    }

    public class TranslationAnimation2 : AnimationChannel2
    {
        public Vect2 Translation { get; private set; }

        public TranslationAnimation2(Vect2 translation)
        {
            Translation = translation;
        }

        private Vect2 Interpolate(double t)
        {
            return t*Translation;
        }

        public override Matrix3x3 ApplyTo(Joint2 joint, double interpolationParameter)
        {
            var translMat = Matrix3x3.CreateTranslation(Interpolate(interpolationParameter));
            return translMat*joint.RelativeToParent;
        }
    }

    public class Joint2
    {
        /// <summary>
        /// Will be set by AnimatedTriangleMesh.ApplyAnimation
        /// </summary>
        public Matrix3x3 CurrentVertexTransform { get; private set; }

        /// <summary>
        /// Set the bone's length by translating and/or rotating the joint relative to the parent.
        /// </summary>
        public Matrix3x3 RelativeToParent { get; private set; }
        /// <summary>
        /// Inverse of RelativeToParent needed for skinning of individual mesh vertices.
        /// </summary>
        internal Matrix3x3 FromMeshSpace { get; private set; }

        public Joint2()
        {
            RelativeToParent = Matrix3x3.Identity;
            CurrentVertexTransform = Matrix3x3.Identity;
        }

        /// <summary>
        /// Create a joint representing the rotation/translation according to current and parent
        /// joint, so the bone will have a certain length.
        /// </summary>
        /// <param name="boneLength"></param>
        /// <param name="rotationAngle">In radians</param>
        public Joint2(double boneLength, double rotationAngle = 0.0)
            : this(Matrix3x3.CreateTranslation(Vect2.UnitX * boneLength) * Matrix3x3.CreateRotation(rotationAngle))
        {
        }

        public Joint2(Matrix3x3 relativeToParent) : this(ref relativeToParent)
        {
        }

        public Joint2(ref Matrix3x3 relativeToParent)
        {
            RelativeToParent = relativeToParent;
            CurrentVertexTransform = relativeToParent;
        }

        /// <summary>
        /// Must run before ApplyAnimation, which reads FromMeshSpace. It stores the inverse of the
        /// joint's bind-pose world transform so that an unanimated pose gives identity vertex
        /// transforms.
        /// </summary>
        internal Matrix3x3 ResetToBindPose(ref Matrix3x3 parentTransform)
        {
            var current = RelativeToParent * parentTransform;
            FromMeshSpace = current.Inverse;
            System.Diagnostics.Debug.Assert(FromMeshSpace.IsValid, "Joint is not in mesh world space?");
            CurrentVertexTransform = Matrix3x3.Identity;
            return current;
        }

        /// <summary>
        /// Applies the animation function with the respectively given interpolation parameter
        /// (defaults to 0, means unmodified bind pose).
        /// </summary>
        /// <param name="parentTransform"></param>
        /// <param name="animation"></param>
        /// <param name="interpolationParameter">Defaults to 0.0</param>
        internal Matrix3x3 ApplyAnimation(ref Matrix3x3 parentTransform, Animation2 animation,
            double interpolationParameter = 0.0)
        {

            var animated = animation.ApplyTo(this, interpolationParameter) * parentTransform;
            // Maps mesh vertices into joint space at bind pose and then out through the animated
            // pose. With t = 0 and no channel, animated equals the bind transform and the result
            // is identity.
            CurrentVertexTransform = FromMeshSpace * animated;
            return animated;
        }
    }

    /// <summary>
    /// Common functions for a node of a skeleton tree.
    /// </summary>
    public class SkeletonNodeBase2
    {
        protected readonly List<SkeletonNode2> _children = new List<SkeletonNode2>();

        public SkeletonNode2 Parent { get; private set; }

        public IEnumerable<SkeletonNode2> Children { get { return _children; } }

        /// <summary>
        /// The child is added without being detached from any previous parent. A SkeletonRoot
        /// parent is recorded as null because the cast fails.
        /// </summary>
        public void AddChild(SkeletonNode2 childNode)
        {
            _children.Add(childNode);
            childNode.Parent = this as SkeletonNode2;
        }

        public bool RemoveChild(SkeletonNode2 childNode)
        {
            if (!_children.Remove(childNode))
                return false;

            childNode.Parent = null;
            return true;
        }
    }

    /// <summary>
    /// Representation of a bone (child node in this case), directly attached to the skeleton itself or other bones.
    /// </summary>
    public class SkeletonNode2 : SkeletonNodeBase2
    {
        public Joint2 Joint { get; private set; }

        public SkeletonNode2(Joint2 joint)
        {
            Joint = joint;
        }

        /// <summary>
        /// Recurses depth-first and passes each node's world transform down as the parent transform
        /// of its children.
        /// </summary>
        internal void ResetToBindPose(ref Matrix3x3 parentTransform)
        {
            var current = Joint.ResetToBindPose(ref parentTransform);
            foreach (var child in _children)
                child.ResetToBindPose(ref current);
        }

        internal void ApplyAnimation(ref Matrix3x3 parentTransform, Animation2 animation,
            double interpolationParameter)
        {
            var current = Joint.ApplyAnimation(ref parentTransform, animation, interpolationParameter);
            foreach (var child in _children)
                child.ApplyAnimation(ref current, animation, interpolationParameter);
        }
    }

    public sealed class SkeletonRoot : SkeletonNodeBase2
    {
        /// <summary>
        /// Transformation matrix from bone space into world space.
        /// </summary>
        public Matrix3x3 WorldTransform = Matrix3x3.Identity;

        /// <summary>
        /// Call this after building or changing the tree and before ApplyAnimation.
        /// </summary>
        public void ResetToBindPose()
        {
            foreach (var child in _children)
                child.ResetToBindPose(ref WorldTransform);
        }

        public void ApplyAnimation(Animation2 animation, double interpolationParameter = 0.0)
        {
            foreach (var child in _children)
                child.ApplyAnimation(ref WorldTransform, animation, interpolationParameter);
        }
    }
}
