using Welnevan.H3D;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Places its single child with a 3D transform, so that one node can be shown at several
    /// places without changing its own transform.
    /// </summary>
    public class TransformNode3D : HeaderNode, IHasTransform3D
    {
        private Transform3D _transform;

        public Transform3D Transform
        {
            get { return _transform; }
            set
            {
                _transform = value;
                Invalidate(SceneFlags.Transformations);
            }
        }

        public TransformNode3D(VisualNode child) : this(child, new IdentityTransform3D())
        {
        }

        public TransformNode3D(VisualNode child, Transform3D transform) : base(child)
        {
            Transform = transform;
            NodeUtilsInternal.BindTransform(this);
        }

        protected TransformNode3D(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override VisualNode CreateClone()
        {
            return new TransformNode3D(true);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (TransformNode3D) clone;
            instance.Transform = context.Duplicate(Transform);
            NodeUtilsInternal.BindTransform(instance);
        }

        protected override VisualNodeProxy ToProxy(H3DSerializationContextBase context)
        {
            return new TransformNode3DProxy { Child = context.ToProxy<VisualNodeProxy>(Child) };
        }
    }

    public class TransformNode3D<TTransform> : TransformNode3D where TTransform : Transform3D, new()
    {
        public new TTransform Transform
        {
            get { return (TTransform) base.Transform; }
            set { base.Transform = value; }
        }

        public TransformNode3D(VisualNode child) : base(child, new TTransform())
        {
        }

        protected TransformNode3D(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            return new TransformNode3D<TTransform>(true);
        }
    }
}
