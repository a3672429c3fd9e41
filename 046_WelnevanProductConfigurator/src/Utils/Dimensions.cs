/*
 * Declares dimension annotations: a dimension measures from Start to End in a display unit and a
 * world unit, tied to a named parameter index, and a factory creates one for a scene builder.
 */
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ProductConfigurator.Utils
{
	/// <summary>
	/// The numeric values run from the smallest unit to the largest, mm (0) through m (3).
	/// </summary>
	public enum DimensionUnits
	{
		mm = 0,
		cm = 1,
		dm = 2,
		m = 3
	}

	public interface IDefinesDimensionFactory
	{
		IDimensionFactory DimensionFactory { get; }
	}

	public interface IDimension
	{
		Vect3F Start { get; }
		Vect3F End { get; }

		DimensionUnits DisplayUnit { get; }
		DimensionUnits WorldCoordUnit { get; }

		NamedParameterIndex ParameterIndex { get; }
		string Description { get; }
	}

	public interface IDimensionFactory
	{
		IDimension CreateDimension(
			Vect3F start,
			Vect3F end,
			NamedParameterIndex parameterIndex,
			string desc,
			SceneBuilderBase targetBuilder);
	}
}
