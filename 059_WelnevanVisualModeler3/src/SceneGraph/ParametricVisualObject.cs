using System;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Creates the data of visual objects bound to a parameter object.
    /// </summary>
    public abstract class ParametricVisualObjectManager<TParameters> : StaticDefinitionManager<TParameters, VisualObjectData>
        where TParameters : SceneObjectParameters
    {
        protected abstract VisualObjectData CreateObjectData(TParameters parameters, IObjectContext provider, EvaluationContext context);

        public override bool IsObjectDuplicatable
        {
            get { return true; }
        }

        protected override VisualObjectData CreateProductObject(TParameters parameters)
        {
            // No creation context is given, so the null EvaluationContext is passed on.
            return CreateObjectData(parameters, Library, null);
        }

        protected override VisualObjectData CreateProductObject(TParameters parameters, ICreationContext creationContext)
        {
            // The cast throws InvalidCastException if the context is not an EvaluationContext.
            return CreateObjectData(parameters, Library, (EvaluationContext) creationContext);
        }


    }

    /// <summary>
    ///     A visual object bound to a parameter object.
    /// </summary>
    public class ParametricVisualObject : VisualObject
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ParametricVisualObject" /> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="bigGroup">if set to <c>true</c> [big group].</param>
        public ParametricVisualObject(SceneObjectParameters parameters, bool bigGroup = false)
            : this(parameters, new IdentityTransform3D(), bigGroup)
        {
            // The delegated constructor already sets Parameters; this assignment repeats it with
            // the same value.
            Parameters = parameters;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParametricVisualObject" /> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="transform">The transform.</param>
        /// <param name="bigGroup">if set to <c>true</c> [big group].</param>
        protected ParametricVisualObject(SceneObjectParameters parameters, Transform3D transform, bool bigGroup = false)
            : base(transform, bigGroup)
        {
            Parameters = parameters;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ParametricVisualObject" /> class.
        ///     (duplication only, will not work!!)
        /// </summary>
        /// <param name="areYouSureThatYouAreCloning">if set to <c>true</c> [are you sure that you are cloning].</param>
        /// <param name="bigGroup">if set to <c>true</c> [big group].</param>
        /// <exception cref="System.Exception">Bitch!</exception>
        protected ParametricVisualObject(bool areYouSureThatYouAreCloning, bool bigGroup = false)
            : base(bigGroup)
        {
            // Only the clone path may create an uninitialized instance; _bigGroup is passed on so
            // the clone keeps the grouping mode.
            if (!areYouSureThatYouAreCloning)
                throw new Exception("Bitch!");
        }

        /// <summary>
        ///     Gets the parameters.
        /// </summary>
        public SceneObjectParameters Parameters { get; private set; }

        /// <summary>
        ///     A set of flags that represents information modified during construction.
        /// </summary>
        protected override SceneFlags ModifiedFlagsOnConstruction
        {
            get { return SceneFlags.ParametricObjects; }
        }

        /// <summary>
        ///     Creates the clone.
        /// </summary>
        /// <returns></returns>
        protected override VisualNode CreateClone()
        {
            return new ParametricVisualObject(true, _bigGroup);
        }

        /// <summary>
        ///     Copies the data into clone.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="clone">The clone.</param>
        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            ((ParametricVisualObject) clone).Parameters = context.Duplicate(Parameters);
        }

        /// <summary>
        ///     Evaluates the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Evaluate(EvaluationContext context)
        {
            // Object data comes from the context provider, keyed by Parameters; a null result
            // fails on the next line.
            var objectData = context.Provider.GetObject<VisualObjectData>(Parameters, context);

            // A null transform or appearance in the data leaves the current one in place.
            if (objectData.Transform != null)
            {
                Transform = objectData.Transform;
            }

            if (objectData.Appearance != null)
            {
                Appearance = objectData.Appearance;
                // The evaluated appearance is re-owned by this node.
                Appearance.Owner = this;
            }

            // Children are added without removing earlier ones, so evaluating twice adds the
            // children twice.
            Add(objectData.Children);
            NotifyUpdated(SceneFlags.ParametricObjects);
        }

        /// <summary>
        ///     Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">A visitor.</param>
        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitParametericVisualObject(this);
        }
    }
}
