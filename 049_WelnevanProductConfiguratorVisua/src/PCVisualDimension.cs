/*
 * Provides dimension annotations for a scene. The factory reads the display unit, world coordinate
 * unit and color from a SceneBuilder, builds a dimension between two points with a fixed font id,
 * adds it to that builder's current scene group and returns it. Each dimension keeps the parameter
 * index and description it was made for, registers itself in Data under the key "Dimension", and
 * hands its parameter index on when cloned.
 */
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ProductConfigurator.VisualModel
{
    public class PCVisualDimension : Dimension, IDimension
    {
        /// <summary>
        /// Shadows the base property and converts between DimensionUnits and Units by enum cast,
        /// which maps by underlying value, so the two enums must keep matching values.
        /// </summary>
        public new DimensionUnits DisplayUnit 
        {
            get { return (DimensionUnits)base.DisplayUnit; }
            private set { base.DisplayUnit = (Units)value; }
        }

        public new DimensionUnits WorldCoordUnit
        {
            get { return (DimensionUnits)base.WorldCoordUnit; }
            private set { base.WorldCoordUnit = (Units)value; }
        }

        public NamedParameterIndex ParameterIndex { get; private set; }
        public PCVisualDimension(NamedParameterIndex parameterIndex, Vect3F start, Vect3F end, string description, Units displayUnit, Units worldCoordUnit, string fontId, Vect4F color)
            : base(start, end, displayUnit, worldCoordUnit, fontId, color, DimensionEndingStyle.RegularTriangle, true, false)
        {
            Data["Dimension"] = this;
            ParameterIndex = parameterIndex;
            Description = description;
        }

        /// <summary>
        /// CreateClone uses this constructor; the base CopyDataIntoClone then fills the clone, and
        /// the override below adds ParameterIndex.
        /// </summary>
        protected PCVisualDimension(bool areYouSureThatYouAreCloning) : base (areYouSureThatYouAreCloning) { }

        protected override VisualNode CreateClone()
        {
            return new PCVisualDimension(true);
        }
        protected override void CopyDataIntoClone(ProductModeling.DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            ((PCVisualDimension)clone).ParameterIndex = ParameterIndex;
        }

        Vect3F IDimension.Start
        {
            get { return base.Start; }
        }

        Vect3F IDimension.End
        {
            get { return base.End; }
        }

        public string Description { get; private set; }
    }

    public class PCVisualDimensionFactory : IDimensionFactory
    {
        public IDimension CreateDimension(Vect3F start, Vect3F end, NamedParameterIndex parameterIndex, string description, SceneBuilderBase targetBuilder)
        {
            // The cast throws InvalidCastException for any builder that is not a SceneBuilder.
            SceneBuilder sceneBuilder = (SceneBuilder)targetBuilder;

            Dimension.Units displayUnit = (Dimension.Units)sceneBuilder.DimensionDisplayUnit;
            Dimension.Units worldCoordUnit = (Dimension.Units)sceneBuilder.DimensionWorldCoordUnit;

            PCVisualDimension dimension = new PCVisualDimension(parameterIndex, start, end, description, displayUnit, worldCoordUnit, "Arial12", sceneBuilder.DimensionColor);
            sceneBuilder.Scene.Add(dimension);
            return dimension;
        }
    }
}
