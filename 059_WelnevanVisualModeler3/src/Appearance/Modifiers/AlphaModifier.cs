/*
 * Modifier created at priority 2 that pushes its alpha onto a child. It writes the calculated
 * material of a MaterialReference, or the Alpha of a child AlphaModifier, whose setter then raises
 * that child's change notification. It conflicts with any other AlphaModifier.
 */
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class AlphaModifier : AppearanceModifier
	{
		private float _alpha;

		public float Alpha
		{
			get { return _alpha; }
			set
			{
				_alpha = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Assigning through the property also fires NotifyChanged during construction.
		/// </summary>
		public AlphaModifier(float a) : base(2)
		{
			Alpha = a;
		}

		protected override void ApplyToChild(IAppearanceModifier child)
		{
			var asMat = child as MaterialReference;
			if (asMat != null)
			{
				asMat.CalculatedMaterial.Alpha = Alpha;
				return;
			}

			var asAlpha = child as AlphaModifier;
			if (asAlpha != null)
			{
				asAlpha.Alpha = Alpha;
			}
		}

		protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
		{
			return new AlphaModifier(Alpha);
		}

		public override bool ConfictsWith(IAppearanceModifier other)
		{
			return other is AlphaModifier;
		}
	}
}
