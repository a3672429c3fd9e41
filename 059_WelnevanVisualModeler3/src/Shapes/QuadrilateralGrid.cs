/*
 * Non-generic QuadrilateralGrid with the transform type fixed to CompositeTransform2D. The
 * constructors only forward corners, optional transform, material and height z to
 * QuadrilateralGrid<TTransform>. CreateClone uses the protected flag constructor so that a clone
 * keeps this concrete type.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Shapes
{
	/// <summary>
	/// a float-based QuadrilateralGrid with a composite transformation
	/// </summary>
    public class QuadrilateralGrid : QuadrilateralGrid<CompositeTransform2D>
    {
        /// <summary>
        /// z defaults to 0 and becomes the height of every vertex in the generated grid.
        /// </summary>
        public QuadrilateralGrid(IList<Vect2> quadParams, IVisualMaterial materialParam, float z = 0)
            : base(quadParams, materialParam, z) { }

        public QuadrilateralGrid(IList<Vect2> quadParams, CompositeTransform2D transform, IVisualMaterial materialParam, float z = 0) 
            : base(quadParams, transform, materialParam, z) { }

        protected QuadrilateralGrid(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) { }

        protected override VisualNode CreateClone()
        { return new QuadrilateralGrid(true); }
    }
}
