/*
 * Defines a flat four-cornered patch tessellated into a fixed 10 by 10 vertex grid.
 * QuadrilateralGridParameters keeps the corners in a set ordered counterclockwise around their
 * centroid, plus a height Z. It acts as the shape's key through Equals, GetHashCode and Manager.
 * QuadrilateralGridManager reads the corners in that order, blends them bilinearly into 100
 * vertices with texture coordinates from 0 to 1, and emits two triangles per cell.
 * QuadrilateralGrid<TTransform> puts the parameters into a ParametricShape with a material and an
 * optional transform.
 */
namespace Welnevan.VisualModeler3.Shapes {
    using Appearance;
    using GeometryModeling;
    using Math;
    using Math.LinearAlgebra;
    using MathF.LinearAlgebra;
    using MathF.Transformations;
    using Presentation;
    using ProductModeling;
    using ProductModeling.LegacyCMF;
    using SceneGraph;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class QuadrilateralGridParameters : SceneObjectParameters {
        public readonly SortedSet<Vect2> Corners;
        public double Z { get; }

        /// <summary>
        /// Min and Max are the first and last corners in the comparer's counterclockwise order.
        /// </summary>
        public Vect2 BottomLeft => Corners.Min;
        public Vect2 TopLeft => Corners.Max;

        /// <summary>
        /// Used by Duplicate. The centroid comes from the first four elements in the given set's
        /// order, and the corner count is not checked.
        /// </summary>
        public QuadrilateralGridParameters(SortedSet<Vect2> corners, double z = 0.0) {
            var center = Vect2.Zero; 
            for (var i = 0; i < 4; ++i) {
                center += corners.ElementAt(i);
            }
            center *= 0.25;
            Corners = new SortedSet<Vect2>(corners, new Vect2.CounterClockwiseComparer(System.Math.PI, center));
            Z = z;
        }
        /// <summary>
        /// Fewer than four entries throw while indexing. The centroid uses only the first four
        /// entries, and entries the comparer treats as equal collapse into one in the set.
        /// </summary>
        public QuadrilateralGridParameters(IList<Vect2> quadParams, double z = 0.0) {
            var center = Vect2.Zero;
            for (var i = 0; i < 4; ++i) {
                center += quadParams[i];
            }
            center *= 0.25;
            Corners = new SortedSet<Vect2>(quadParams, new Vect2.CounterClockwiseComparer(System.Math.PI, center));
            Z = z;
            // The count is taken after that collapse, so the set must end with exactly four
            // corners.
            if (Corners.Count != 4) {
                throw new ArgumentOutOfRangeException("quadParams", "QuadrilateralGridParameters should contain EXACTLY 4 vertices. Having more is not a critical problem but is redundant and indicates that you are using this class wrong :P");
            }
        }

        public override IObjectManager Manager => QuadrilateralGridManager.Instance;
        /// <summary>
        /// Goes through the SortedSet constructor, which sorts again around a recomputed centroid
        /// and skips the four-corner check.
        /// </summary>
        public override object Duplicate(DuplicationContext context) {
            // Z is copied along with the corners.
            return new QuadrilateralGridParameters(Corners, Z);
        }

        public override bool Equals(object obj) {
            if (!(obj is QuadrilateralGridParameters result)) {
                return false;
            }
            // Z must match exactly, while corners need only match approximately and are paired in
            // their sorted order.
            if (Z != result.Z) {
                return false;
            }
            var cornerEnumerator = Corners.GetEnumerator();
            var otherCornerEnumerator = result.Corners.GetEnumerator();
            while (cornerEnumerator.MoveNext()) {
                otherCornerEnumerator.MoveNext();
                if (!cornerEnumerator.Current.ApproximateEquals(otherCornerEnumerator.Current)) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Corners are compared within a tolerance, so only Z feeds the hash.
        /// </summary>
        public override int GetHashCode() {
            return Z.GetHashCode();
        }
    }
    class QuadrilateralGridManager : ShapeManager<QuadrilateralGridParameters> {
        protected override ShapeGeometry CreateProductObject(QuadrilateralGridParameters parameters) {
            // 10 × 10 vertices make 9 × 9 = 81 cells, and each cell needs six indices.
            var vertices = new VertexPT[10*10];

            var z = (float)parameters.Z;
            var quadParams = parameters.Corners.ToArray();
            var indices = new int[81 * 6];
            int indicesCount = 0;

            for (var i = 0; i <= 9; ++i) {
                for (var j = 0; j <= 9; ++j) {
                    // w and h run from 0 to 1 in ninths. Corner 0 lands at w = 0, h = 0; corner 1
                    // at w = 1, h = 0; corner 2 at w = 1, h = 1; corner 3 at w = 0, h = 1.
                    var w = i / 9.0f;
                    var h = j / 9.0f;

                    Vect2F r = Vect2F.Lerp(
                        Vect2F.Lerp((Vect2F)quadParams[0], (Vect2F)quadParams[3], h),
                        Vect2F.Lerp((Vect2F)quadParams[1], (Vect2F)quadParams[2], h),
                        w);

                    // Vertex (i, j) is stored at index i*10 + j. Each vertex with i and j both
                    // below 9 starts a cell of two triangles; for example, i = j = 0 gives 0, 10,
                    // 11 and 11, 1, 0.
                    vertices[i*10+j] = new VertexPT(r, new Vect2F(w, h), z); if (j < 9 && i < 9) {
                        indices[indicesCount++] = i * 10 + j;
                        indices[indicesCount++] = (i + 1) * 10 + j;
                        indices[indicesCount++] = (i + 1) * 10 + (j + 1);
                        indices[indicesCount++] = (i + 1) * 10 + (j + 1);
                        indices[indicesCount++] = i * 10 + (j + 1);
                        indices[indicesCount++] = i * 10 + j;
                    }
                }
            }

            return new ShapeGeometry(vertices, indices);
        }

        /// <summary>
        /// Single shared instance, returned by QuadrilateralGridParameters.Manager.
        /// </summary>
        public static readonly QuadrilateralGridManager Instance = new QuadrilateralGridManager();
    }
    public class QuadrilateralGrid<TTransform>
        : ParametricShape<QuadrilateralGridParameters, TTransform>
        where TTransform : Transform2D, new() {

        public QuadrilateralGrid(IList<Vect2> quadParams, IVisualMaterial materialParam, float z = 0.0f)
            : base(new QuadrilateralGridParameters(quadParams, z), materialParam) {
        }

        public QuadrilateralGrid(IList<Vect2> quadParams, TTransform transform, IVisualMaterial materialParam, float z = 0.0f)
            : base(new QuadrilateralGridParameters(quadParams, z), transform, materialParam) {
        }

        protected QuadrilateralGrid(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) {
            // don't add code here!
        }

        protected override VisualNode CreateClone() {
            return new QuadrilateralGrid<TTransform>(areYouSureThatYouAreCloning: true);
        }
    }
}
