using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    ///     A line tree node.
    /// </summary>
    public class Line3D : Line3DGroup
    {
        /// <summary>
        ///     The default x axis.
        /// </summary>
        public static readonly Line3D UnitX = new Line3D(Vect3F.Zero, Vect3F.UnitX, Vect4F.Black);

        /// <summary>
        ///     The default y axis.
        /// </summary>
        public static readonly Line3D UnitY = new Line3D(Vect3F.Zero, Vect3F.UnitY, Vect4F.Black);

        /// <summary>
        ///     The default z axis.
        /// </summary>
        public static readonly Line3D UnitZ = new Line3D(Vect3F.Zero, Vect3F.UnitZ, Vect4F.Black);

        /// <summary>
        ///     Gets the start point.
        /// </summary>
        public Vect3F Start { get; private set; }

        /// <summary>
        ///     Gets the end point.
        /// </summary>
        public Vect3F End { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Line3D" /> class.
        /// </summary>
        /// <param name="start">The start point.</param>
        /// <param name="end">The end point.</param>
        /// <param name="material">The material.</param>
        public Line3D(Vect3F start, Vect3F end, IVisualMaterial material) : this(start, end, material.GetColor())
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Line3D" /> class.
        /// </summary>
        /// <param name="start">The start point.</param>
        /// <param name="end">The end point.</param>
        /// <param name="color">The color of the line.</param>
        public Line3D(Vect3F start, Vect3F end, Vect4F color) : base(new[] {start, end}, color)
        {
            // The base group already received the two points and the color; these properties keep
            // the endpoints separately for direct access.
            Start = start;
            End = end;
            // Color is set again here on top of what the base constructor received.
            Color = color;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Line3D" /> class.
        ///     (Duplication only, will not work!!)
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">if set to <c>true</c> [are you sure that you are cloning].</param>
        /// <exception cref="System.Exception">Everybody is sad now :(</exception>
        protected Line3D(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
        {
            // The base constructor is given the same flag, so a false value is already rejected
            // there or here.
            if (!areYouSureThatYouAreCloning)
            {
                throw new Exception("Everybody is sad now :(");
            }
        }

        /// <summary>
        ///     Creates the clone.
        /// </summary>
        /// <returns></returns>
        protected override VisualNode CreateClone()
        {
            return new Line3D(true);
        }

        /// <summary>
        ///     Copies the data into clone.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="clone">The clone.</param>
        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            // The base copies the group data, including color; only the endpoints are added here.
            base.CopyDataIntoClone(context, clone);
            var clonemesh = (Line3D) clone;

            clonemesh.Start = Start;
            clonemesh.End = End;
        }

        /// <summary>
        ///     A set of flags that represents information modified during construction.
        /// </summary>
        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            // Both flags are set because a line defines geometry as well as color.
            get { return SceneFlags.Geometry | SceneFlags.Appearance; }
        }

        /// <summary>
        ///     Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">A visitor.</param>
        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitLine3D(this);
        }
    }
}
