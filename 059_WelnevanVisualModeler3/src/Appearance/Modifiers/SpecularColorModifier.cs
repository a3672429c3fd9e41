/*
 * Colour modifier that writes its colour into the material's specular slot and conflicts with any
 * SpecularColorModifier, including subclasses.
 */
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class SpecularColorModifier : ColorModifier
	{
		protected override void ApplyColorImpl(VisualMaterial material)
		{
			material.SpecularColor = Color;
		}

		public override bool ConfictsWith(IAppearanceModifier other)
		{
			return other is SpecularColorModifier;
		}

		public SpecularColorModifier(Vect3F c) : base(c)
		{
		}
	}
}
