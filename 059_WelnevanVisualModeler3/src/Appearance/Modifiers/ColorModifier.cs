/*
 * Priority 1 modifier that carries an RGB vector. It copies the colour into a child ColorModifier
 * through the notifying setter. For a MaterialReference it passes the calculated material to
 * ApplyColorImpl, where subclasses choose the colour slot; the base writes diffuse.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class ColorModifier : AppearanceModifier
	{
		private Vect3F _color;

		public Vect3F Color
		{
			get { return _color; }
			set
			{
				_color = value;
				NotifyChanged();
			}
		}

		public ColorModifier(Vect3F c) : base(1)
		{
			_color = c;
		}

		protected override void ApplyToChild(IAppearanceModifier childModifier)
		{
			// Subclasses match this cast too, so an EmissiveColorModifier copies its colour into a
			// child DiffuseColorModifier instead of leaving it alone.
			var child = childModifier as ColorModifier;
			if (child != null)
			{
				child.Color = _color;
				return;
			}

			var asMat = childModifier as MaterialReference;
			if (asMat != null)
			{
				ApplyColorImpl(asMat.CalculatedMaterial);
			}
		}

		protected virtual void ApplyColorImpl(VisualMaterial material)
		{
			material.DiffuseColor = Color;
		}

		protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
		{
			return new ColorModifier(Color);
		}
	}
}
