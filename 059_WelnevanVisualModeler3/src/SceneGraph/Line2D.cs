using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    ///     A colored 2D line in space.
    /// </summary>
    public class Line2D : LeafNode
    {
        /// <summary>
        ///     Gets the start point.
        /// </summary>
        public Vect2F Start { get; private set; }

        /// <summary>
        ///     Gets the end point.
        /// </summary>
        public Vect2F End { get; private set; }

        /// <summary>
        ///     Gets the color of the line.
        /// </summary>
        public Vect4F Color { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Line2D" /> class.
        /// </summary>
        /// <param name="start">The start point.</param>
        /// <param name="end">The end point.</param>
        /// <param name="color">The color of the line.</param>
        public Line2D(Vect2F start, Vect2F end, Vect4F color)
        {
            // Points and color are stored as given; no validation is done.
            Start = start;
            End = end;
            Color = color;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Line2D" /> class [Duplication only, will not work!]
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">if set to <c>true</c> [are you sure that you are cloning].</param>
        protected Line2D(bool areYouSureThatYouAreCloning)
        {
            // Only the clone path may create an uninitialized instance.
            if (!areYouSureThatYouAreCloning)
            {
                throw new Exception("?!");
            }
        }

        /// <summary>
        ///     Creates the clone.
        /// </summary>
        /// <returns></returns>
        protected override VisualNode CreateClone()
        {
            return new Line2D(true);
        }

        /// <summary>
        ///     Copies the data into clone.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="clone">The clone.</param>
        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            // Value copies on top of the base data; Line2D owns no appearance or transform to
            // duplicate.
            base.CopyDataIntoClone(context, clone);
            var cloneLine2D = (Line2D) clone;
            cloneLine2D.Start = Start;
            cloneLine2D.End = End;
            cloneLine2D.Color = Color;
        }

        /// <summary>
        ///     Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">A visitor.</param>
        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitLine2D(this);
        }
    }
}
