/*
 * Colour modifier that writes its colour into the material's emissive slot and conflicts with any
 * EmissiveColorModifier, including subclasses.
 */
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class EmissiveColorModifier : ColorModifier
	{
		protected override void ApplyColorImpl(VisualMaterial material)
		{
			material.EmissiveColor = Color;
		}

		public override bool ConfictsWith(IAppearanceModifier other)
		{
			return other is EmissiveColorModifier;
		}

		public EmissiveColorModifier(Vect3F c) : base(c)
		{
		}
	}
}
