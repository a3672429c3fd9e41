/*
 * Priority 1 modifier that scales a child material's diffuse colour through
 * VisualMaterial.Brighten, or copies its factor into a child BrightenModifier; it keeps the base
 * conflict rule.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.Math;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class BrightenModifier : AppearanceModifier
	{
		private float _value;

		public float Value
		{
			get { return _value; }
			private set
			{
				_value = value;
				NotifyChanged();
			}
		}

		public BrightenModifier(float v) : base(1)
		{
			// Writing the field directly skips the change notification that the private setter
			// raises.
			_value = v;
		}

		protected override void ApplyToChild(IAppearanceModifier child)
		{
			var asMat = child as MaterialReference;
			if (asMat != null)
			{
				// With a factor of 1.5, diffuse (0.4, 0.8, 0.2) becomes (0.6, 1.0, 0.3), because
				// 1.2 is capped at 1.
				asMat.CalculatedMaterial.Brighten(_value);
				return;
			}
			var asBr = child as BrightenModifier;
			if (asBr != null)
			{
				asBr.Value = _value;
			}
		}

		protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
		{
			return new BrightenModifier(_value);
		}
	}
}
