/*
 * Priority 2 modifier that sets specular power on a child's calculated material or copies it into
 * a child SpecularPowerModifyer. It conflicts with any other instance of its type.
 */
using Welnevan.VisualModeler3.Appearance;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class SpecularPowerModifyer : AppearanceModifier
	{
		/// <summary>
		/// This is an auto-property, so unlike Alpha or Color a change raises no NotifyChanged.
		/// </summary>
		public float SpecularPower { get; set; }

		public SpecularPowerModifyer() : base(2)
		{}

		protected override void ApplyToChild(IAppearanceModifier child)
		{
			var asMat = child as MaterialReference;
			if (asMat != null)
			{
				asMat.CalculatedMaterial.SpecularPower = SpecularPower;
			}
			// There is no early return after the material branch, but a MaterialReference fails
			// this cast, so only one branch acts.
			var asSpec = child as SpecularPowerModifyer;
			if (asSpec != null)
			{
				asSpec.SpecularPower = SpecularPower;
			}
		}

		protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
		{
			return new SpecularPowerModifyer {SpecularPower = SpecularPower};
		}

		public override bool ConfictsWith(IAppearanceModifier other)
		{
			return other is SpecularPowerModifyer;
		}
	}
}
