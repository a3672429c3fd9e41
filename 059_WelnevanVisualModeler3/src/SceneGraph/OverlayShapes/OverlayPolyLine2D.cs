using Welnevan.Math.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using System;
namespace Welnevan.VisualModeler3.SceneGraph.OverlayShapes
{
	/// <summary>
	/// This object is just an overlay.
	/// </summary>
	public class OverlayPolyLine2D : OverlayShape
	{
		/// <summary>
		/// Gets the points.
		/// </summary>
		/// <value>The points.</value>
		public Vect2F[] Points { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="OverlayPolyLine2D"/> class.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="overlayPen">The pen.</param>
		/// <param name="pathStyle">The path style.</param>
		/// <param name="material">The material.</param>
		public OverlayPolyLine2D(Vect2F[] points, OverlayPen overlayPen, DrawMode pathStyle, IVisualMaterial material)
			: base(overlayPen, pathStyle, material)
		{
			// The array is stored without copying, so later changes by the caller show up in this
			// overlay.
			Points = points;
		}

		/// <summary>
		/// Creates a line (1D=straight one-dimensional) in 2D coordinates.
		/// </summary>
		/// <param name="start">The Start.</param>
		/// <param name="end">The end.</param>
		/// <param name="pen">The pen.</param>
		/// <param name="material">The material.</param>
		/// <returns></returns>
		public static OverlayPolyLine2D CreateLine(Vect2F start, Vect2F end, OverlayPen pen, IVisualMaterial material)
		{
			// Two points drawn Open give a single segment with no closing edge back to the start.
			return new OverlayPolyLine2D(new[] { start, end }, pen, DrawMode.Open, material);
		}

		/// <summary>
		/// Creates a line segment (1D=straight one-dimensional) in 2D coordinates.
		/// </summary>
		/// <param name="lineSegment">The line segment to draw.</param>
		/// <param name="pen">The pen.</param>
		/// <param name="material">The material.</param>
		/// <returns></returns>
		public static OverlayPolyLine2D CreateLine(LineSegment2 lineSegment, OverlayPen pen, IVisualMaterial material)
		{
			// Segment endpoints are narrowed to single precision by the Vect2F casts.
			return new OverlayPolyLine2D(new[] { (Vect2F)lineSegment.Start, (Vect2F)lineSegment.End }, pen, DrawMode.Open, material);
		}

		/// <summary>
		/// Create a clone of this object.
		/// </summary>
		/// <param name="areYouSureThatYouAreCloning">Ensure the constructor is called on purpose.</param>
		protected OverlayPolyLine2D(bool areYouSureThatYouAreCloning)
		{
			// Only CreateClone passes true; every other value throws, so this constructor cannot
			// be used by accident to build an uninitialised overlay.
			if (!areYouSureThatYouAreCloning)
				throw new Exception("Everybody is sad now :(");
		}

		protected override SceneFlags ModifiedFlagsOnConstruction
		{
			get
			{
				return SceneFlags.Geometry | SceneFlags.Appearance;
			}
		}

		protected override VisualNode CreateClone()
		{
			return new OverlayPolyLine2D(areYouSureThatYouAreCloning: true);
		}

		protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
		{
			base.CopyDataIntoClone(context, clone);

			var c = (OverlayPolyLine2D)clone;

			// Clones share the same Points array with the original rather than a copy.
			c.Points = Points;
			c.OverlayPen = OverlayPen;
			c.DrawMode = DrawMode;
		}

		public override void Accept(SceneVisitor visitor)
		{
			visitor.VisitOverlayPolyLine2D(this);
		}
	}
}
