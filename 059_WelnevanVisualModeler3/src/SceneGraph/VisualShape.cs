/*
 * A leaf that draws a shape geometry under a 2D transform, with an appearance that holds one
 * material slot. The constructor stores the transform and binds it to the node before setting
 * geometry and creating the appearance. Duplication copies appearance, geometry and transform
 * through the duplication context and then binds the new transform to the clone.
 */
using System;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public class VisualShape : LeafNode, IHasAppearance, IHasTransform2D
    {
        public ShapeGeometry Geometry { get; protected set; }

        public new LeafNodeAppearance Appearance { get; private set; }

        AppearanceBase IHasAppearance.Appearance

        {
            get { return Appearance; }
        }

        public IVisualMaterial Material
        {
            // Returns the first unchanged material; the public constructor creates exactly one
            // slot for it.
            get { return Appearance.UnchangedMaterials.First(); }
            // The setter binds the given material through the appearance.
            set { Appearance.BindMaterials(value); }
        }

        public Transform2D Transform { get; private set; }

        public VisualShape(Transform2D transform, ShapeGeometry geometry) : this(transform, geometry, true)
        {
        }

        /// <summary>
        /// Passing false leaves Appearance unset here; its setter is private, so only this class
        /// assigns it.
        /// </summary>
        protected VisualShape(Transform2D transform, ShapeGeometry geometry, bool createAppearance)
        {
            Transform = transform;
            // The transform is assigned before binding, since the binding works on the node's
            // current Transform.
            NodeUtilsInternal.BindTransform(this);
            Geometry = geometry;
            if (createAppearance)
            {
                // Creates an appearance with one material slot.
                Appearance = new LeafNodeAppearance(this, 1);
            }
        }

        protected VisualShape(bool areYouSureThatYouAreCloning)
        {
            if (!areYouSureThatYouAreCloning)
            {
                throw new InvalidOperationException();
            }
        }

        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            get
            {
                return SceneFlags.Geometry | SceneFlags.Appearance | SceneFlags.Transformations;
            }
        }

        public void InitAppearanceOnNeed()
        {
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitShape(this);
        }

        protected override VisualNode CreateClone()
        {
            return new VisualShape(true);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var subclone = (VisualShape) clone;
            subclone.Appearance = context.Duplicate(Appearance);
            subclone.Geometry = context.Duplicate(Geometry);
            subclone.Transform = context.Duplicate(Transform);
            // Re-binds on the clone so its duplicated transform is tied to the clone and not to
            // this node.
            NodeUtilsInternal.BindTransform(subclone);
        }
    }
}
