/*
 * Holds a dimension between two points for a named parameter, with its description, display unit,
 * world-coordinate unit and a public, settable transform.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.Wireframe.Scripting
{
    public class WireframeDimension :ProjectElement, IDimension
    {
        public NamedParameterIndex ParameterIndex { get; private set; }
        public Vect3F Start { get; private set; }
        public Vect3F End { get; private set; }
        public DimensionUnits DisplayUnit { get; private set; }
        public DimensionUnits WorldCoordUnit { get; private set; }
        public string Description { get; private set; }
        public Matrix4F Transform { get; set; }

        /// <summary>
        /// Leaves every property at its default, including Transform, which the other constructor
        /// sets to identity.
        /// </summary>
        protected WireframeDimension()
        {}

        public WireframeDimension(NamedParameterIndex paramIndex, Vect3F start, Vect3F end, string description, DimensionUnits displayUnit, DimensionUnits worldCoordUnit)
        {
            this.ParameterIndex= paramIndex;
            this.Start = start;
            this.End = end;
            Description = description;
            DisplayUnit = displayUnit;
            WorldCoordUnit = worldCoordUnit;
            // Starts as identity; after construction, Transform is the only property callers can
            // change.
            Transform = Matrix4F.Identity;
        }

    }
}
