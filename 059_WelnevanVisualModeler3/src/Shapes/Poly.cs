/*
 * Turns a 2D profile into a flat, textured shape node. PolyParameters wraps the profile and acts
 * as the shape's key: equality and hashing come from the profile, and Manager points at the single
 * PolyManager. PolyManager.CreateProductObject evaluates the profile and packs the contour's
 * points, then each hole's, into one vertex array, with texture coordinates scaled per loop. It
 * reuses the profile's triangulation with the index order reversed. Poly<TTransform> and Poly put
 * these parameters into a ParametricShape with a material and, optionally, a transform.
 */
namespace Welnevan.VisualModeler3.Shapes {
    using Appearance;
    using GeometryModeling;
    using MathF.Extrusion;
    using MathF.LinearAlgebra;
    using MathF.Transformations;
    using Presentation;
    using ProductModeling;
    using ProductModeling.LegacyCMF;
    using SceneGraph;
    using System;
    using System.Linq;

    public class PolyParameters : SceneObjectParameters {
        public readonly IProfileShape Profile;

        public PolyParameters(IProfileShape profileParams) {
            Profile = profileParams;
        }

        public override IObjectManager Manager => PolyManager.Instance;
        /// <summary>
        /// The profile is passed through the duplication context rather than handed over as it is.
        /// </summary>
        public override object Duplicate(DuplicationContext context) {
            return new PolyParameters(context.Duplicate(Profile));
        }

        /// <summary>
        /// Equal profiles make equal parameters, and GetHashCode uses the same profile, so equal
        /// parameters hash alike.
        /// </summary>
        public override bool Equals(object obj) {
            return (obj is PolyParameters result)
                && Profile.Equals(result.Profile)
                ;
        }
        public override int GetHashCode() {
            return Profile.GetHashCode();
        }
    }
    class PolyManager : ShapeManager<PolyParameters> {
        protected override ShapeGeometry CreateProductObject(PolyParameters parameters) {
            ProfileShape profile = parameters.Profile.EvaluateProfile(Library);

            // cnt is the next free slot in the array. It is shared by the contour and every hole,
            // so the loops are stored back to back in that order.
            var vertices = new VertexPT[profile.TotalVertexCount];

            int cnt = 0;

            var contourBoundingBox = new Welnevan.Math.Geometry.AABB2(profile.Contour.Vertices);
            // Each scale is one over the loop's extent. For a loop 4 wide the scale is 0.25, so in
            // FillVertices x = 2 gives u = 0.5 + 0.5 = 1 and x = -2 gives u = 0; u spans 0..1 only
            // when the loop is centred on zero.
            float contourXTextureScale = (float)(1 / contourBoundingBox.Width);
            float contourYTextureScale = (float)(1 / contourBoundingBox.Height);
            FillVertices(profile.Contour.Vertices, vertices, ref cnt, contourXTextureScale, contourYTextureScale);

            // Each hole is scaled by its own bounding box, not by the contour's.
            foreach(Loop hole in profile.Holes) {
                contourBoundingBox = new Welnevan.Math.Geometry.AABB2(hole.Vertices);
                contourXTextureScale = (float)(1 / contourBoundingBox.Width);
                contourYTextureScale = (float)(1 / contourBoundingBox.Height);
                FillVertices(hole.Vertices, vertices, ref cnt, contourXTextureScale, contourYTextureScale);
            }

            // The array is cloned so that reversing it leaves the profile's own array unchanged.
            // Reversing the whole array flips each triangle's winding: [a,b,c, d,e,f] becomes
            // [f,e,d, c,b,a].
            var triangulation = (int[])profile.Triangulation.Clone();
            Array.Reverse(triangulation);
            return new ShapeGeometry(vertices, triangulation);
        }
        /// <summary>
        /// Writes one VertexPT per loop point and advances cnt after each. The position is cast to
        /// float, the texture coordinate is 0.5 + coordinate × scale on each axis, and 0 is the
        /// last argument.
        /// </summary>
        static void FillVertices(Welnevan.Math.LinearAlgebra.Vect2[] loop, VertexPT[] vertices, ref int cnt, float xTextureScale = 1.0f, float yTextureScale = 1.0f) {
            for (var i = 0; i < loop.Length; ++i) {
                Vect2F pt = (Vect2F)loop[i];
                vertices[cnt] = new VertexPT(
                    pt,
                    new Vect2F(0.5f + pt.x * xTextureScale, 0.5f + pt.y * yTextureScale),
                    0.0f);
                ++cnt;    
            }
        }

        /// <summary>
        /// Single shared instance, returned by PolyParameters.Manager.
        /// </summary>
        public static readonly PolyManager Instance = new PolyManager();
    }
    /// <summary>
    /// Both constructors wrap the profile in new PolyParameters; the second also takes an explicit
    /// transform.
    /// </summary>
    public class Poly<TTransform>
        : ParametricShape<PolyParameters, TTransform>
        where TTransform : Transform2D, new() {

        public Poly(IProfileShape profileParams, IVisualMaterial materialParam)
            : base(new PolyParameters(profileParams), materialParam) {
        }

        public Poly(IProfileShape profileParams, TTransform transform, IVisualMaterial materialParam)
            : base(new PolyParameters(profileParams), transform, materialParam) {
        }

        protected Poly(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) {
            // don't add code here!
        }

        protected override VisualNode CreateClone() {
            return new Poly<TTransform>(areYouSureThatYouAreCloning: true);
        }

    }

    public class Poly
        : Poly<CompositeTransform2D> {

        public Poly(IProfileShape profileParams, IVisualMaterial materialParam)
            : base(profileParams, materialParam) {
        }

        public Poly(IProfileShape profileParams, CompositeTransform2D transform, IVisualMaterial materialParam)
            : base(profileParams, transform, materialParam) {
        }

        protected Poly(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) {
            // don't add code here!
        }

        protected override VisualNode CreateClone() {
            return new Poly(areYouSureThatYouAreCloning: true);
        }
    }
}
