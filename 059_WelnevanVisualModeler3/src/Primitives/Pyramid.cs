/*
 * Declares the closed pyramid scene nodes: Pyramid fixes the transform to CompositeTransform3D and
 * MPyramid fixes it to MatrixTransform3D. Both route Accept to SceneVisitor.VisitPyramid. The
 * convenience constructors pack the profile, height and apex into a PyramidParameters before
 * reaching the generic base. Each class overrides CreateClone so that a clone keeps its concrete
 * type.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives {

    public class Pyramid : Pyramid<MathF.Transformations.CompositeTransform3D> {

        public Pyramid(IProfileShape profileParameters, double height, Vect2 apex, params IVisualMaterial[] materialParameters) : 
            base(new PyramidParameters(profileParameters, height, apex), materialParameters) { }

        public Pyramid(IProfileShape profileParameters, double height, Vect2 apex,
                       MathF.Transformations.CompositeTransform3D transform, params IVisualMaterial[] materialParameters) : 
            base(new PyramidParameters(profileParameters, height, apex), transform, materialParameters) { }

        public Pyramid(PyramidParameters parameters, params IVisualMaterial[] materialParameters) : 
            base(parameters, materialParameters) { }

        public override void Accept(SceneGraph.SceneVisitor visitor) { visitor.VisitPyramid(this); }

        #region SceneGraph.VisualNode Members

        /// <summary>
        /// The flag is not forwarded; true is passed to the base in every case.
        /// </summary>
        protected Pyramid(bool areYouSureThatYouAreCloning) : 
            base(true) { }

        protected override SceneGraph.VisualNode CreateClone() { return new Pyramid(true); }

        #endregion
    }


    /// <summary>
    /// Unlike Pyramid, MPyramid offers no constructor that takes a transform.
    /// </summary>
    public class MPyramid : Pyramid<MathF.Transformations.MatrixTransform3D> {

        public MPyramid(IProfileShape profileParameters, double height, Vect2 apex, params IVisualMaterial[] materialParameters) : 
            base(new PyramidParameters(profileParameters, height, apex), materialParameters) { }

        public MPyramid(PyramidParameters parameters, params IVisualMaterial[] materialParameters) : 
            base(parameters, materialParameters) { }

        public override void Accept(SceneGraph.SceneVisitor visitor) { visitor.VisitPyramid(this); }

        #region SceneGraph.VisualNode Members

        protected MPyramid(bool areYouSureThatYouAreCloning) : 
            base(true) { }

        protected override SceneGraph.VisualNode CreateClone() { return new MPyramid(true); }

        #endregion
    }
}
