/*
 * Wraps one child in a node that carries its own 3D transform, so the child's placement can change
 * here without touching the child. The constructor creates a default transform and binds it. A
 * clone is built empty; CopyDataIntoClone then gives it a duplicated transform and binds that
 * again. Visitors treat this node as an ordinary internal node.
 */
using Welnevan.H3D;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Places its single child with a 3D transform, so that one node can be shown at several
    /// places without changing its own transform.
    /// </summary>
    public class TransformNode3D<TTransform> : HeaderNode, IHasTransform3D where TTransform : Transform3D, new()
    {
        private TTransform _transform;

        public TTransform Transform
        {
            get { return _transform; }
            set
            {
                _transform = value;
                // Marks transformations as changed so that dependent state is refreshed; setting
                // through the interface also comes here.
                Invalidate(SceneFlags.Transformations);
            }
        }

        Transform3D IHasTransform3D.Transform
        {
            get { return Transform; }
            // Throws InvalidCastException when the given transform is not a TTransform.
            set { Transform = (TTransform) value; }
        }

        public TransformNode3D(VisualNode child) : base(child)
        {
            Transform = new TTransform();
            // Binding must follow the assignment above, because it works on the transform that was
            // just set.
            NodeUtilsInternal.BindTransform(this);
        }

        protected TransformNode3D(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
        }

        public override void Accept(SceneVisitor visitor)
        {
            // Dispatches to the plain internal-node visit, which by default descends into the
            // child.
            visitor.Visit(this);
        }

        protected override VisualNode CreateClone()
        {
            return new TransformNode3D<TTransform>(true);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (TransformNode3D<TTransform>) clone;
            instance.Transform = context.Duplicate(Transform);
            NodeUtilsInternal.BindTransform(instance);
        }

        protected override VisualNodeProxy ToProxy(H3DSerializationContextBase context)
        {
            return new TransformNode3DProxy { Child = context.ToProxy<VisualNodeProxy>(Child) };
        }
    }

    public class TransformNode3D : TransformNode3D<CompositeTransform3D>
    {
        public TransformNode3D(VisualNode child) : base(child)
        {
        }

        protected TransformNode3D(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            // Overridden so that a clone stays the non-generic type instead of
            // TransformNode3D<CompositeTransform3D>.
            return new TransformNode3D(true);
        }
    }
}
