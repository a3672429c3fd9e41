/*
 * Prioritised appearance modifier that calculates against an update cache, applies itself to
 * children and detects conflicts.
 */
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Appearance
{
	public interface IAppearanceModifier
	{
		int Priority { get; }

		void Calculate(AppearanceUpdateCache context);

		void ApplyToChild(IAppearanceModifier child);

		bool ConfictsWith(IAppearanceModifier otherModifyer);
	}
}
