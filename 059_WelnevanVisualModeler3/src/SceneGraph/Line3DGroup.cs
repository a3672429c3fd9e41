/*
 * A leaf node that holds an array of points and a four-component color. The material constructor
 * reduces the material to a color through ColorUtil.GetColor. Cloning uses a guarded constructor
 * and then copies both fields.
 */
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public class Line3DGroup : LeafNode
    {
        public Vect3F[] Points { get; private set; }
        public Vect4F Color { get; protected set; }

        public Line3DGroup(Vect3F[] points, IVisualMaterial material) 
            : this(points, ColorUtil.GetColor(material)) { }

        public Line3DGroup(Vect3F[] points, Vect4F color)
        {
            Points = points;
            Color = color;
        }

        /// <summary>
        /// Used only by CreateClone with true. Passing false throws, and with true Points and Color
        /// stay default until CopyDataIntoClone runs.
        /// </summary>
        protected Line3DGroup(bool areYouSureThatYouAreCloning)
        {
            if (!areYouSureThatYouAreCloning)
                throw new System.Exception("Everybody is sad now :(");
        }

        protected override VisualNode CreateClone()
        { return new Line3DGroup(true); }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (Line3DGroup) clone;
            // The array is shared by reference, so changing an element through the clone also
            // changes the original.
            instance.Points = this.Points;
            instance.Color = Color;
        }

    	public override void Accept(SceneVisitor visitor)
        { visitor.VisitLine3DGroup(this); }

    	/// <summary>
    	/// Reports a bounding box unconditionally, even when Points is empty.
    	/// </summary>
    	public override bool HasBoundingBox
        { get { return true; } }
    }
}
