using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using System;
namespace Welnevan.VisualModeler3.SceneGraph.OverlayShapes
{
	/// <summary>
	/// This object is just an overlay.
	/// </summary>
	public class OverlayPolyLine3D : OverlayShape
	{
		/// <summary>
		/// Gets the points.
		/// </summary>
		/// <value>The points.</value>
		public Vect3F[] Points { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this node has a bounding box.
		/// </summary>
		/// <value>Always true.</value>
		public override bool HasBoundingBox
		{
			// Unlike the 2D overlay, this node takes part in scene bounds, since its points are in
			// 3D space.
			get { return true; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OverlayPolyLine3D"/> class.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="overlayPen">The pen.</param>
		/// <param name="pathStyle">The path style.</param>
		/// <param name="material">The material.</param>
		public OverlayPolyLine3D(Vect3F[] points, OverlayPen overlayPen, DrawMode pathStyle, IVisualMaterial material)
			: base(overlayPen, pathStyle, material)
		{
			// The array is stored without copying, so later changes by the caller show up in this
			// overlay.
			Points = points;
		}


		/// <summary>
		/// Create a clone of this object.
		/// </summary>
		/// <param name="areYouSureThatYouAreCloning">Ensure the constructor is called on purpose.</param>
		protected OverlayPolyLine3D(bool areYouSureThatYouAreCloning)
		{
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
			return new OverlayPolyLine3D(areYouSureThatYouAreCloning: true);
		}

		protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
		{
			base.CopyDataIntoClone(context, clone);

			var c = (OverlayPolyLine3D)clone;

			// Clones share the same Points array with the original.
			c.Points = Points;
			c.OverlayPen = OverlayPen;
			c.DrawMode = DrawMode;
		}

		public override void Accept(SceneVisitor visitor)
		{
			visitor.VisitOverlayPolyLine3D(this);
		}
	}
}
