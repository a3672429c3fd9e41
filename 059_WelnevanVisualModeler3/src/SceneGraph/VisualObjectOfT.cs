/*
 * A VisualObject whose transform is typed as TTransform, with a fresh TTransform made by default.
 * The Transform property casts the base value, so it throws InvalidCastException if another
 * Transform3D subtype was assigned through the base type.
 */
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.MathF.Transformations;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public class VisualObject<TTransform> : VisualObject where TTransform : Transform3D, new()
    {
        public new TTransform Transform
        {
            get { return (TTransform) base.Transform; }
			set { base.Transform = value; }
        }

        public VisualObject(bool bigGroup = false) : base(new TTransform(), bigGroup)
        { }

        protected VisualObject(bool bigGroup, bool areYouSureThatYouAreCloning) : base(bigGroup, areYouSureThatYouAreCloning)
        { }

        protected override VisualNode CreateClone()
        { return new VisualObject<TTransform>(_bigGroup, true); }
    }
}
