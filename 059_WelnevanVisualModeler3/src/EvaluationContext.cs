/*
 * Holds the settings and scene services that evaluation reads. `EvaluationContext` takes its cache
 * and object context from the given scene and stores the evaluation flags. It builds a
 * `PrimitiveEvaluationContext` only when primitive evaluation is requested.
 * `PrimitiveEvaluationContext` carries the modeling level and two tolerances, and passes object
 * lookups on to the context it wraps. For each primitive it can give back a context with
 * `Polyhedrons` added to the level.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3
{
    public class EvaluationContext : ICreationContext
    {
        public VisualScene Scene { get; }
        public IObjectCache Cache { get; }
        public ProductModeling.IObjectContext Provider { get; }
        public bool EvaluatePrimitives { get; }
        public bool EvaluateParametricObjects { get; }
        public bool EvalBB { get; }
        public bool InitPrimitiveAppearance { get; }
        public PrimitiveEvaluationContext PrimitiveEvaluationContext { get; }
        public ProductModeling.IObjectContext ObjectContext => Scene.ObjectContext;

        public EvaluationContext(
            VisualScene scene,
            bool evaluateParametricObjects = true,
            bool evaluatePrimitives = false,
            bool evalBB = false,
            bool initPrimitiveAppearance = true,
            ModelElements modelElements = ModelElements.Meshes)
        {
            Scene = scene;
            Cache = scene.Cache;
            Provider = scene.ObjectContext;
            EvaluatePrimitives = evaluatePrimitives;
            EvaluateParametricObjects = evaluateParametricObjects;
            EvalBB = evalBB;
            InitPrimitiveAppearance = initPrimitiveAppearance;

            // When `evaluatePrimitives` is false, `PrimitiveEvaluationContext` stays null, so code
            // that reads it must check `EvaluatePrimitives` first.
            if (EvaluatePrimitives)
            {
                PrimitiveEvaluationContext = new PrimitiveEvaluationContext(ObjectContext, modelElements);
            }
        }
    }

    public class PrimitiveEvaluationContext : ICreationContext, IObjectContext
    {
        public IObjectContext ObjectContext { get; }

        public ModelElements ModelingLevel { get; }
        public float RelativeDistanceEps { get; }
        public float PolarEpsRad { get; }

        /// <summary>
        /// The default tolerances are a relative distance of 1E-3 and a polar angle of PI/180,
        /// which is one degree in radians (about 0.01745).
        /// </summary>
        public PrimitiveEvaluationContext(
            IObjectContext objectContext,
            ModelElements modelingLevel,
            float relativeDistanceEps = 1E-3f,
            float polarEpsRad = (float) System.Math.PI / 180)
        {
            ObjectContext = objectContext;
            ModelingLevel = modelingLevel;
            RelativeDistanceEps = relativeDistanceEps;
            PolarEpsRad = polarEpsRad;
        }

        /// <summary>
        /// Returns a context with `ModelingLevel | Polyhedrons` in two cases: the level asks for
        /// edges but the primitive does not define all `Edges`, or the level asks for faces but the
        /// primitive does not define all `Faces`. Both tolerances carry over to the new context.
        /// Otherwise the same instance is reused, so callers must not assume they get a new object.
        /// </summary>
        public PrimitiveEvaluationContext GetContextForPrimitive(ModelElements elementsDefinedByPrimitive)
        {
            if ((GeometryModelingUtils.EvaluateEdges(ModelingLevel) &&
                 !GeometryModelingUtils.HasAll(elementsDefinedByPrimitive, ModelElements.Edges))
                || (GeometryModelingUtils.EvaluateFaces(ModelingLevel) &&
                    !GeometryModelingUtils.HasAll(elementsDefinedByPrimitive, ModelElements.Faces)))
            {
                return new PrimitiveEvaluationContext(ObjectContext,
                                                      ModelingLevel | ModelElements.Polyhedrons, RelativeDistanceEps,
                                                      PolarEpsRad);
            }

            return this;
        }

        /// <summary>
        /// Passes every argument unchanged to the wrapped context, so this class can stand in
        /// wherever an `IObjectContext` is expected.
        /// </summary>
        public object GetObject(Type type, string id, object parameters = null, ICreationContext creationContext = null)
        {
            return ObjectContext.GetObject(type, id, parameters, creationContext);
        }

        /// <summary>
        /// These four flags are computed from `ModelingLevel` on each read, so a context returned
        /// by `GetContextForPrimitive` reports its raised level.
        /// </summary>
        public bool EvaluateMeshes => GeometryModelingUtils.EvaluateMeshes(ModelingLevel);
        public bool EvaluatePolyhedron => GeometryModelingUtils.EvaluatePolyhedron(ModelingLevel);
        public bool EvaluateEdges => GeometryModelingUtils.EvaluateEdges(ModelingLevel);
        public bool EvaluateFaces => GeometryModelingUtils.EvaluateFaces(ModelingLevel);
    }
}
