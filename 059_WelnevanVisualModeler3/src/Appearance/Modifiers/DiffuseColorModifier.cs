/*
 * Colour modifier that writes its colour into the material's diffuse slot and conflicts with any
 * DiffuseColorModifier, including subclasses.
 */
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class DiffuseColorModifier : ColorModifier
	{
		protected override void ApplyColorImpl(VisualMaterial material)
		{
			material.DiffuseColor = Color;
		}

		public override bool ConfictsWith(IAppearanceModifier other)
		{
			return other is DiffuseColorModifier;
		}

		public DiffuseColorModifier(Vect3F c) : base(c)
		{
		}
	}
}
