using System;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.MathF.Utils;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives
{
    /// <summary>
    /// Manager for creating and mapping materials for objects of the type <see cref="Sphere"/>.
    /// </summary>
    public class SphereManager : PrimitiveManager<SphereParameters>
    {
        /// <summary>
        /// Returns the instance of <see cref="SphereManager"/>.
        /// </summary>
        public static readonly SphereManager Instance = new SphereManager();
        /// <summary>
        /// Maps the specified model elements that can be specified to create an object of this manager.
        /// </summary>
        protected override ModelElements DefinedModelElements => ModelElements.All;
        /// <summary>
        /// Creates the geometry frame work (<see cref="Polyhedron"/>) for the sphere specified by the given parameters.
        /// The resulting polyhedron covers a sphere that is centered in the origin with given radius.
        /// </summary>
        protected override void CreateGeometry(SphereParameters parameters, PrimitiveEvaluationContext context,
            ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition)
        {
            // Resolution n is the segment count around the axis. The n / 2 - 1 rings exclude both
            // poles. For n = 32: 15 rings, 14 * 32 = 448 quads, and (448 + 32) * 2 = 960
            // triangles.
            SphereParameters pp = parameters;
            double radius = pp.Radius;
            int numSegments = pp.Resolution;
            // Integer division means an odd resolution gives the same ring count as the even value
            // below it. The quad and opposite layout below needs at least two rings, which means a
            // resolution of 6 or more.
            int other = numSegments / 2 - 1;
            int other2 = numSegments * (other - 1);
            double stepSize = 2 * System.Math.PI / numSegments;
            // Despite its name, this counts triangles: two per quad plus n at each pole fan. Each
            // triangle has three halfedges, so the index arrays are sized totalEdges * 3.
            int totalEdges = (other2 + numSegments) * 2;

            Vect3[] vertices = null;
            int[] halfedge2vertex = null;
            int[] oppositeHalfedges = null;
            int[] meshIndices = null;
            // mesh data
            VertexPNT[] positionsNormals = null;
            ModelElements options = context.ModelingLevel;
            bool evaluatePoly = GeometryModelingUtils.EvaluatePolyhedron(options);
            bool evaluateMeshes = GeometryModelingUtils.EvaluateMeshes(options);

            if (evaluatePoly)
            {
                // Polyhedron vertices are indexed ring * n + segment, followed by the bottom pole
                // and then the top pole. For n = 32 that is 15 * 32 + 2 = 482 vertices.
                vertices = new Vect3[numSegments * other + 2];
                halfedge2vertex = new int[totalEdges * 3];
                // Every entry starts at -1, and only one side of each halfedge pair is written
                // below.
                oppositeHalfedges = Arrays.Fill(totalEdges * 3, -1);
            }
            if (evaluateMeshes)
            {
                // vertices for top and bottom are only applied for positions and normals, they aren't reused
                positionsNormals = new VertexPNT[(numSegments + 1) * other + 2 * numSegments];
                meshIndices = new int[totalEdges * 3];
            }

            // store sin and cos for the positions of each segment
            Vect2[] sinCos = new Vect2[numSegments];
            float[] us = new float[numSegments + 1];
            double angleSinCos = 0;
            for (int i = 0; i < numSegments; i++)
            {
                sinCos[i] = BaseMath.SinCos(angleSinCos);
                // The u coordinate is the arc length along a circle of this radius, so u runs from
                // 0 to 2 * PI * radius.
                us[i] = (float)(radius * angleSinCos);
                angleSinCos += stepSize;
            }
            // This closing value lets the seam duplicate and the last pole triangle take u at the
            // full turn instead of wrapping back to 0.
            us[numSegments] = (float)(radius * angleSinCos);

            // calculate vertex positions on the rings between top and bottom
            double sinworld = -System.Math.PI + stepSize;
            for (int v = 0; v < other; v++)
            {
                // This value is the z coordinate of the ring. The next value is its signed ring
                // radius.
                double sin = radius * System.Math.Cos(sinworld);
                double y = radius * System.Math.Sin(sinworld);
                // The mesh v coordinate is the arc length from the top pole, taken as negative, so
                // it runs from -PI * radius at the bottom to 0 at the top.
                float sinworldf = (float)(radius * sinworld);

                for (int i = 0; i < numSegments; i++)
                {
                    Vect2 temp = sinCos[i];
                    double x = y * temp.y;
                    double z = y * temp.x;
                    Vect3 temppos = new Vect3(x, z, sin);

                    if (evaluatePoly)
                        vertices[numSegments * v + i] = temppos;
                    if (evaluateMeshes)
                        positionsNormals[(numSegments + 1) * v + i] = new VertexPNT((Vect3F)temppos, (Vect3F)temppos,
                            new Vect2F(us[i], sinworldf));
                }
                if (evaluateMeshes)
                {
                    // The seam duplicate lies at angle 0, where sine is 0 and cosine is 1, so x
                    // equals the ring radius and y is 0.
                    Vect3 temppos = new Vect3(y, 0, sin);
                    positionsNormals[(numSegments + 1) * v + numSegments] = new VertexPNT((Vect3F)temppos, (Vect3F)temppos,
                        new Vect2F(us[numSegments], sinworldf));
                }
                sinworld += stepSize;
            }
            // calculate top and bottom vertices
            int offsetBottom = numSegments * other; int offsetTop = offsetBottom + 1;
            Vect3 top = Vect3.UnitZ * radius; Vect3 bottom = Vect3.UnitZ * -radius;
            if (evaluatePoly)
            {
                vertices[offsetTop] = top;
                vertices[offsetBottom] = bottom;
            }

            if (evaluateMeshes)
            {
                // get top and bottom us
                double vBottom = -System.Math.PI * radius;
                int offsetMeshBottom = (numSegments + 1) * other, offsetMeshTop = (numSegments + 1) * other + numSegments;
                for (int i = 0; i < numSegments; i++)
                {
                    // Each pole copy takes u at the middle of its segment. For the first of 32
                    // segments with radius 1, that is (0 + 0.196) / 2, about 0.098.
                    float u = (us[i] + us[i + 1]) * 0.5f;
                    positionsNormals[offsetMeshBottom + i] = new VertexPNT((Vect3F)bottom, (Vect3F)bottom, new Vect2F(u, vBottom));
                    positionsNormals[offsetMeshTop + i] = new VertexPNT((Vect3F)top, (Vect3F)top, new Vect2F(u, 0));
                }
            }
            // Because a polyhedron ring has stride n, i1 and i2 reach the next ring's next and
            // same segment. The mesh ring stride is n + 1, so the mesh uses i3 and i4 instead.
            int i1 = numSegments + 1, i2 = numSegments, i3 = numSegments + 2, i4 = numSegments + 1;
            for (int rings = 0; rings < other - 1; rings++)
            {
                // Each ring uses 6 * n halfedge slots, six per quad, in the same slot layout for
                // the polyhedron and the mesh indices.
                int offsetPoly = 6 * numSegments * rings, offsetVert = numSegments * rings, offsetMesh = (numSegments + 1) * rings;
                bool notLastRing = rings < (other - 2);
                // create two triangles for each quad
                for (int seg = 0; seg < numSegments - 1; seg++)
                {
                    int offset = offsetPoly + 6 * seg;
                    int vert = offsetVert + seg;
                    int meshVert = offsetMesh + seg;

                    if (evaluatePoly)
                    {
                        halfedge2vertex[offset] = vert;
                        halfedge2vertex[offset + 1] = vert + 1;
                        halfedge2vertex[offset + 2] = vert + i1;
                        halfedge2vertex[offset + 3] = vert + i1;
                        halfedge2vertex[offset + 4] = vert + i2;
                        halfedge2vertex[offset + 5] = vert;

                        // The edge from vert + 1 up to the next ring lies in the next segment's
                        // quad at slot +4, which is 6 + 4 = 10 slots further on. The diagonal
                        // pairs slot +2 with slot +5 of the same quad.
                        oppositeHalfedges[offset + 1] = offset + 10;
                        oppositeHalfedges[offset + 2] = offset + 5;
                        // The edge along the upper ring pairs with the first slot of the quad
                        // above. For the last ring, this pairing comes from the top fan in
                        // FillTopBottom.
                        if (notLastRing)
                            oppositeHalfedges[offset + 3] = offset + 6 * numSegments;
                    }
                    if (evaluateMeshes)
                    {
                        meshIndices[offset] = meshVert;
                        meshIndices[offset + 1] = meshVert + 1;
                        meshIndices[offset + 2] = meshVert + i3;
                        meshIndices[offset + 3] = meshVert + i3;
                        meshIndices[offset + 4] = meshVert + i4;
                        meshIndices[offset + 5] = meshVert;
                    }

                }
                // The last segment wraps around to segment 0 of its ring, so its indices are
                // written without the + 1 stepping used above.
                int offset2 = offsetPoly + 6 * (numSegments - 1);
                int last = offsetVert + numSegments - 1;
                int lastm = offsetMesh + numSegments - 1;

                if (evaluatePoly)
                {
                    halfedge2vertex[offset2] = last;
                    halfedge2vertex[offset2 + 1] = offsetVert;
                    halfedge2vertex[offset2 + 2] = offsetVert + numSegments;
                    halfedge2vertex[offset2 + 3] = offsetVert + numSegments;
                    halfedge2vertex[offset2 + 4] = last + numSegments;
                    halfedge2vertex[offset2 + 5] = last;

                    // This closes the ring: the wrapping edge pairs with slot +4 of the ring's
                    // first quad.
                    oppositeHalfedges[offset2 + 1] = 6 * numSegments * rings + 4;
                    oppositeHalfedges[offset2 + 2] = offset2 + 5;
                    if (notLastRing)
                        oppositeHalfedges[offset2 + 3] = offset2 + 6 * numSegments;
                }
                if (evaluateMeshes)
                {
                    meshIndices[offset2] = lastm;
                    // In the mesh, the last quad does not wrap. It uses the seam duplicate at
                    // index n within the ring, so u does not jump back to 0.
                    meshIndices[offset2 + 1] = lastm + 1;
                    meshIndices[offset2 + 2] = lastm + i3;
                    meshIndices[offset2 + 3] = lastm + i3;
                    meshIndices[offset2 + 4] = lastm + i4;
                    meshIndices[offset2 + 5] = lastm;
                }
            }

            // do the opposite topology to the outest positions
            FillTopBottom(numSegments, halfedge2vertex, oppositeHalfedges, meshIndices, options, false);
            FillTopBottom(numSegments, halfedge2vertex, oppositeHalfedges, meshIndices, options, true);

            if (evaluatePoly)
            {
                // This runs only after all pairings are written, because each pair was set from
                // one side only.
                GeometryModelingUtils.NormalizeOppositeData(oppositeHalfedges);
                polyhedron = new Polyhedron
                {
                    Vertices = vertices,
                    Halfedge2Vertex = halfedge2vertex,
                    OppositeHalfedges = oppositeHalfedges,
                    SurfaceGroups = new[] { new TriangleList(0, halfedge2vertex.Length / 3) }
                };
            }
            if (evaluateMeshes)
            {
                TriangleList[] meshTriangleLists = new[] { new TriangleList(0, meshIndices.Length / 3) };
                float r = (float)radius;
                mesh = new Mesh(positionsNormals, meshIndices, meshTriangleLists, new AABB3F(new Vect3F(-r), new Vect3F(r)));
            }
            if (GeometryModelingUtils.EvaluateEdges(options))
                edgeData = new EdgeData { EdgeTypes = Arrays.Fill(totalEdges * 3, EdgeType.Smooth) };

            // Quads occupy the first other2 * 2 triangles, which means halfedges 0 to 6 * other2 -
            // 1. The pole fans make up the remaining 2 * n triangles.
            RectangularFaceGroupDefinition rfgd = new RectangularFaceGroupDefinition(0, other2);
            TriangularFaceGroupDefinition tfgd = new TriangularFaceGroupDefinition(other2 * 6, totalEdges - other2 * 2);
            faceDefinition = new CompositeFaceGroupDefinition(new IFaceGroupDefinition[] { rfgd, tfgd });
        }

        /// <summary>
        /// This writes the triangle fan around one pole. k is the segment count and must match the
        /// value CreateGeometry used. Swapping off1 and i0 reverses the winding between bottom and
        /// top, so both fans face outward.
        /// </summary>
        static void FillTopBottom(int k, int[] halfedges, int[] opposite, int[] meshIndices, ModelElements options, bool isTop)
        {
            int other = k / 2 - 1; int other2 = k * (other - 1);
            int offset, off1, off2, i0, i1, offsetLast, offsetRing, offsetRing2, oppositeStep, oppositeOffset;
            if (!isTop)
            {
                off1 = 1;
                i0 = 0;
                i1 = 2;

                oppositeStep = 4;
                // The bottom fan starts right after the quads and borders the first ring. Its
                // outer edges pair with slot 0 of each first-ring quad.
                offset = other2 * 6;
                offsetRing = 0;
                offsetRing2 = 0;
                off2 = k * other;
                offsetLast = (k + 1) * other;

                oppositeOffset = 0;
            }
            else
            {
                off1 = 0;
                i0 = 1;
                i1 = 1;
                oppositeStep = 5;
                // The top fan starts after the n bottom triangles and borders the last ring. Its
                // outer edges pair with slot +3 of each last-ring quad.
                offset = other2 * 6 + 3 * k;

                offsetRing = (other - 1) * k;
                offsetRing2 = (other - 1) * (k + 1);
                off2 = k * other + 1;
                offsetLast = (k + 1) * other + k;

                oppositeOffset = 6 * (other - 2) * k + 3;
            }

            for (int i = 0; i < k - 1; i++)
            {
                int off = offset + 3 * i;
                int offsetRing1 = offsetRing + i;
                int offsetRing3 = offsetRing2 + i;

                if (GeometryModelingUtils.EvaluatePolyhedron(options))
                {
                    halfedges[off] = offsetRing1 + off1;
                    halfedges[off + 1] = offsetRing1 + i0;
                    halfedges[off + 2] = off2;

                    opposite[off] = oppositeOffset + 6 * i;
                    // oppositeStep links this triangle's fan edge to the neighboring triangle in
                    // the same fan, three slots on plus the in-triangle position.
                    opposite[off + i1] = off + oppositeStep;
                }
                if (GeometryModelingUtils.EvaluateMeshes(options))
                {
                    meshIndices[off] = offsetRing3 + off1;
                    meshIndices[off + 1] = offsetRing3 + i0;
                    // Each mesh triangle takes its own pole copy, so the pole u matches this
                    // segment's middle.
                    meshIndices[off + 2] = offsetLast + i;
                }
            }

            // last triangle
            int offsetEnd = offset + 3 * (k - 1);
            if (GeometryModelingUtils.EvaluatePolyhedron(options))
            {
                halfedges[offsetEnd + off1] = offsetRing + k - 1;
                halfedges[offsetEnd + i0] = offsetRing;
                halfedges[offsetEnd + 2] = off2;

                opposite[offsetEnd] = oppositeOffset + 6 * (k - 1);
                // The last triangle's fan edge wraps to the first triangle of the fan.
                opposite[offsetEnd + i1] = !isTop ? offset + 1 : offset + 2;
            }

            if (GeometryModelingUtils.EvaluateMeshes(options))
            {
                int off = offsetEnd;
                int rf = offsetRing2 + k - 1;
                // The mesh ring has a seam duplicate, so this uses index k - 1 + 1 rather than
                // wrapping to 0.
                meshIndices[off] = rf + off1;
                meshIndices[off + 1] = rf + i0;
                meshIndices[off + 2] = offsetLast + k - 1;
            }
        }
        /// <summary>
        /// Does nothing special, but returns the given parameters.
        /// </summary>
        /// <param name="givenParameters">The given material parameters.</param>
        public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount)
        {
            return givenParameters;
        }

    }


    
    /// <summary>
    /// Represents a sphere with a given radius and resolution.
    /// </summary>
    public class Sphere<TTransform> : ParametricPrimitive<SphereParameters, TTransform>
        where TTransform : Transform3D, new()
    {
        /// <summary>
        /// Creates a new instance of this class with the given parameters and material.
        /// </summary>
        /// <param name="parameters">The sphere parameters to use.</param>
        /// <param name="material">The visual material to use.</param>
        public Sphere(SphereParameters parameters, IVisualMaterial material) : base(parameters, new[] { material }) { }
        /// <summary>
        /// Creates a new instance of this class with the given parameters and material.
        /// </summary>
        /// <param name="radius">The sphere radius.</param>
        /// <param name="resolution">The sphere resolution.</param>
        /// <param name="material">The visual material to use.</param>
        public Sphere(double radius = 1, int resolution = 32, IVisualMaterial material = null) : this(new SphereParameters(radius, resolution), material) { }
        /// <summary>
        /// Creates a new instance of this class with the given parameters and material.
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">Determines if it is a duplication.</param>
        protected Sphere(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) { }

        /// <summary>
        /// Duplicates the object by using the copy constructor cloning this node.
        /// </summary>
        protected override VisualNode CreateClone()
        {
            return new Sphere<TTransform>(true);
        }
    }


    /// <summary>
    /// Represents a sphere with the given radius and resolution.
    /// The transformation is scale-rotate-translate based.
    /// </summary>
    public class Sphere : Sphere<CompositeTransform3D>
    {
        /// <summary>
        /// Creates a new instance of this class with the given parameters and material.
        /// </summary>
        /// <param name="parameters">The sphere parameters to use.</param>
        /// <param name="material">The visual material to use.</param>
        public Sphere(SphereParameters parameters, IVisualMaterial material = null) : base(parameters, material) { }
        /// <summary>
        /// Creates a new instance of this class with the given parameters and material.
        /// </summary>
        /// <param name="radius">The sphere radius.</param>
        /// <param name="resolution">The sphere resolution.</param>
        /// <param name="material">The visual material to use.</param>
        public Sphere(double radius = 1, int resolution = 32, IVisualMaterial material = null, Vect3? translation = null,
            Vect3? rotationAxis = null, double? rotationAngle = null, double? scale = null) : base(new SphereParameters(radius, resolution), material)
        {
            // Each transform part is applied only when given, so omitted arguments keep the
            // defaults of the composite transform.
            if (translation.HasValue)
                Transform.Translation = translation.Value;
            if (rotationAxis.HasValue)
                Transform.RotationAxis = rotationAxis.Value;
            if (rotationAngle.HasValue)
                Transform.RotationAngle = rotationAngle.Value;
            if (scale.HasValue)
                Transform.Scale = scale.Value;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitSphere(this);
        }

        /// <summary>
        /// Creates a new instance of this class with the given parameters and material.
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">Determines if it is a duplication.</param>
        protected Sphere(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) { }

        /// <summary>
        /// Duplicates the object by using the copy constructor cloning this node.
        /// </summary>
        protected override VisualNode CreateClone()
        {
            return new Sphere(true);
        }
    }

    public class SphereM : Sphere<MatrixTransform3D>
    {
        public SphereM(SphereParameters parameters, IVisualMaterial material = null) : base(parameters, material) { }
        public SphereM(double radius = 1, int resolution = 32, IVisualMaterial material = null)
            : base(new SphereParameters(radius, resolution), material)
        { }


        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitSphere(this);
        }

        /// <summary>
        /// Creates a new instance of this class with the given parameters and material.
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">Determines if it is a duplication.</param>
        protected SphereM(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning) { }

        /// <summary>
        /// Duplicates the object by using the copy constructor cloning this node.
        /// </summary>
        protected override VisualNode CreateClone()
        {
            return new SphereM(true);
        }
    }



}
