/*
 * Supplies the relative deflection limits offered in the drop-downs, keyed by denominator.
 */
using System.Collections.Generic;

namespace Presentation.StaticConstruction.Dialog.Calculation
{
	internal static class CalculationDeflectionLimits
	{
		internal static Dictionary<int, string> GetNewDeflectionLimits()
		{
			// Returns a fresh copy, so each binding works on its own dictionary rather than the
			// static table.
			return new Dictionary<int, string>(DeflectionLimits);
		}

		internal static readonly Dictionary<int, string> DeflectionLimits = new Dictionary<int, string>
			{
				{150, "1/150"},
				{200, "1/200"},
				{300, "1/300"},
				{500, "1/500"}
			};
	}

}
