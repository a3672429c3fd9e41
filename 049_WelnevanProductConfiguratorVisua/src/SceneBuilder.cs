/*
 * Builds scene graph content for a model script. Each primitive method constructs a primitive,
 * gives it the transform stack's current product, and may evaluate its geometry at once. It then
 * adds the primitive to the group on top of a scene stack. Cutplane pushes a new group holding a
 * cut plane, so everything added until the matching CutplaneEnd lands under that group. Immediate
 * geometry evaluation needs an object provider, and every Provider assignment rebuilds the
 * evaluation context.
 */
using System;
using System.Collections.Generic;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Math.Utils;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ProductConfigurator.VisualModel
{
    public class SceneBuilder : SceneBuilderBase
    {
        /// <summary>
        /// The bottom entry is the scene given to the constructor. Cutplane pushes and CutplaneEnd
        /// pops, but CutplaneEnd refuses to pop that last entry, so Scene can always peek.
        /// </summary>
        private readonly Stack<VisualGroup> _sceneStack = new Stack<VisualGroup>();

        public VisualGroup Scene
        {
            get { return _sceneStack.Peek(); }
        }
        private bool _enableImmediateGeometryEvaluation = false;
        internal PrimitiveEvaluationContext PrimitiveEvaluationContext { get; private set; }

        private IObjectContext _provider;
        public IObjectContext Provider
        {
            get { return _provider; }
            // Clearing the provider also switches immediate evaluation off, because it cannot run
            // without one. A new evaluation context is built on every assignment, including null.
            set
            {
                _provider = value;
                if (_enableImmediateGeometryEvaluation && _provider == null)
                {
                    _enableImmediateGeometryEvaluation = false;
                }
                PrimitiveEvaluationContext = new PrimitiveEvaluationContext(_provider, VisualModeler3.GeometryModeling.ModelElements.Meshes, 0.001f, 0.017453292f);
            }
        }
        public bool EnableImmediateGeometryEvaluation
        {
            get { return _enableImmediateGeometryEvaluation; }
            // Throws whenever no provider is set, even when the value being assigned is false.
            set
            {
                if (Provider == null) { throw new Exception("SceneBuilder: Can't enable immediate evaluation, because no provider has been set!"); }
                _enableImmediateGeometryEvaluation = value;
            }
        }

        public SceneBuilder(VisualGroup scene, IDimensionFactory dimensionFactory = null, IObjectContext provider = null) : this(scene, new TransformStack3D(), dimensionFactory, provider) { }
        public SceneBuilder(VisualGroup scene, TransformStack3D transformStack, IDimensionFactory dimensionFactory = null, IObjectContext provider = null) : base(transformStack, dimensionFactory)
        {
            _sceneStack.Push(scene);
            // Assigning through the property builds the evaluation context. The next line then
            // turns immediate evaluation on exactly when a provider was given.
            Provider = provider;
            _enableImmediateGeometryEvaluation = provider != null;
        }
        /// <summary>
        /// A primitive whose Transform is not a MatrixTransform3D is added with its transform
        /// untouched. Geometry is evaluated before the primitive enters the scene, and only while
        /// immediate evaluation is on.
        /// </summary>
        private void AddPrimitive(VisualPrimitive primitive)
        {
            var transform3d = primitive.Transform as MatrixTransform3D;
            if (transform3d != null)
            {
                transform3d.Value = TransformStack.CurrentProduct;
            }
            if (_enableImmediateGeometryEvaluation)
            {
                primitive.EvaluateGeometry(PrimitiveEvaluationContext);
            }
            Scene.Add(primitive);
        }
        /// <summary>
        /// Unlike the primitive methods, this wraps any node in a new transform node carrying the
        /// current product, leaves the node's own transform as it is, and never evaluates geometry.
        /// </summary>
        public void Add(VisualNode node)
        {
            TransformNode3D<MatrixTransform3D> transformNode = new TransformNode3D<MatrixTransform3D>(node);
            transformNode.Transform.Value = TransformStack.CurrentProduct;
            Scene.Add(transformNode);
        }
        public VisualPrimitive Block(double dx, double dy, double dz, params IVisualMaterial[] materials)
        {
            var blockgeom = new MBlock(dx, dy, dz, materials);
            AddPrimitive(blockgeom);
            return blockgeom;
        }
        public VisualPrimitive Cuboid(RectangleShape rectangle, double thickness, params IVisualMaterial[] materials)
        {
            var cuboid = new Cuboid(rectangle, thickness, materials);
            AddPrimitive(cuboid);
            return cuboid;
        }
        /// <summary>
        /// The cuboid gets a translation transform of its own; AddPrimitive overwrites a transform
        /// only when it is a MatrixTransform3D.
        /// </summary>
        public VisualPrimitive Cuboid(RectangleShape rectangle, double thickness, Vect3 position, params IVisualMaterial[] materials)
        {
            var cuboid = new Cuboid<Translation3D>(rectangle, thickness, new Translation3D(position), materials);
            AddPrimitive(cuboid);
            return cuboid;
        }
        public VisualPrimitive Sphere(double radius, int resolution, bool smooth, IVisualMaterial material)
        {
            var sphere = new SphereM(radius, resolution, material);
            AddPrimitive(sphere);
            return sphere;
        }
        public VisualPrimitive Prism(IProfileShape profileParams, double height, params IVisualMaterial[] materials)
        {
            MPrism prism = new MPrism(new PrismParameters(profileParams, height), materials);
            AddPrimitive(prism);
            return prism;
        }
        public VisualPrimitive Revolve(IProfileShape profileParams, double angle, int resolution, bool hasStarter, bool hasCloser, bool lateralSmooth, params IVisualMaterial[] materials)
        {
            var revolve = new MRevolve(profileParams, angle, resolution, hasStarter, hasCloser, lateralSmooth, materials);
            AddPrimitive(revolve);
            return revolve;
        }
        public VisualPrimitive Tube(IProfileShape profileParams, IPath pathParams, double angle, bool complexDef, bool mirrorProfile, params IVisualMaterial[] materials)
        {
            var primitive = new MTube(profileParams, pathParams, angle, complexDef, mirrorProfile, materials);
            AddPrimitive(primitive);
            return primitive;
        }
        public VisualPrimitive Tube(IProfileShape profileParams, IPath pathParams, double[] angles, bool complexDef, bool mirrorProfile, params IVisualMaterial[] materials)
        {
            var primitive = new MTube(profileParams, pathParams, angles, complexDef, mirrorProfile, materials);
            AddPrimitive(primitive);
            return primitive;
        }
        public VisualPrimitive Face(IProfileShape profParams, bool doubleSide, IVisualMaterial material)
        {
            var primitive = new MFace(profParams, doubleSide, material);
            AddPrimitive(primitive);
            return primitive;
        }
        /// <summary>
        /// Both endpoints are transformed by CurrentTransform here, and the line is added without a
        /// transform node, so its stored points are already in the current frame.
        /// </summary>
        internal void Line(Vect3F s, Vect3F e, Vect4F color)
        {
            Matrix4F current = (Matrix4F)CurrentTransform;
            s = Matrix4F.HomogeneTransform(ref s, ref current);
            e = Matrix4F.HomogeneTransform(ref e, ref current);
            Line3D line = new Line3D(s, e, color);
            Scene.Add(line);
        }

        /// <summary>
        /// Builds the plane through the origin with normal along Z, moved by the current transform.
        /// The new group goes into the current scene and then becomes the current scene. For
        /// example, Cutplane, Block, Cutplane, Block, CutplaneEnd, CutplaneEnd puts the second
        /// block in the inner group, which sits inside the outer group.
        /// </summary>
        public void Cutplane(IVisualMaterial cutMaterial)
        {
            VisualGroup node = new VisualGroup();
            PlaneF plane = new PlaneF(Vect3F.UnitZ, 0);
            Matrix4F transform = (Matrix4F)CurrentTransform;
            plane.Transform(ref transform);
            Cutplane cutplane = new Cutplane(plane, cutMaterial, 0.001f);
            node.Add(cutplane);
            Scene.Add(node);
            _sceneStack.Push(node);
        }

        public void CutplaneEnd()
        {
            // A count of 1 means only the constructor's scene remains. For example, one Cutplane
            // raises the count to 2, and one CutplaneEnd brings it back to 1.
            if (_sceneStack.Count == 1)
            {
                throw new Exception("No matching 'Cutplane' command for 'CutplaneEnd'!");
            }
            _sceneStack.Pop();
        }
        /// <summary>
        /// Test method
        /// </summary>
        internal void IngyomBingyom()
        {
            // Builds a 10 by 10 square prism of height 20 and adds it through the same path as the
            // public primitive methods.
            MPrism prism = new MPrism(new ProfileShape(new Vect2[] 
                                                { new Vect2(0, 0), 
                                                  new Vect2(10, 0), 
                                                  new Vect2(10, 10), 
                                                  new Vect2(0, 10) }),
                                        20,
                                        Materials.Blue);
            AddPrimitive(prism);
        }
    }
}
