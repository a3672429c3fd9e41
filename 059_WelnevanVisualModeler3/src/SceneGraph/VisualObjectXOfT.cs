/*
 * A typed VisualObjectX that creates its own TTransform through the new() constraint and exposes
 * it as that type.
 */
using Welnevan.MathF.Transformations;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// A genericed version of a <see cref="VisualObject"/>.
    /// </summary>
    /// <typeparam name="TTransform"></typeparam>
    public class VisualObjectX <TTransform> : VisualObjectX where TTransform : Transform3D, new()
    {
        public TTransform Transform
        {
            // Throws InvalidCastException if the base transform was replaced by another
            // Transform3D type.
            get { return (TTransform) base.Transform; }
        }

        public VisualObjectX(bool bigGroup = false) : base(new TTransform(), bigGroup)
        {
        }

        protected VisualObjectX(bool bigGroup,bool areYouSureThatYouAreCloning) : base(bigGroup,areYouSureThatYouAreCloning)
        {
        }

        /// <summary>
        /// Overridden so that duplicates stay VisualObjectX&lt;TTransform&gt; rather than the
        /// non-generic base.
        /// </summary>
        protected override VisualNode CreateClone()
        {
            return new VisualObjectX<TTransform>(_bigGroup,true);
        }

    }
}
