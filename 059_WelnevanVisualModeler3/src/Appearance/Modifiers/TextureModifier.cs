/*
 * Priority 2 modifier that holds texture settings: enabled flag, URL, scale, translation, rotation
 * and addressing mode. For a MaterialReference child it builds a new TextureData from these
 * settings and assigns it to the calculated material, or clears the texture. For a TextureModifier
 * child it copies all six settings. Its settings are auto-properties and raise no change
 * notification. It conflicts with any other TextureModifier.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance.Modifiers
{
	public class TextureModifier : AppearanceModifier
	{
		public bool TextureEnabled
		{
			get;
			set;
		}

		public Vect2F Scale
		{
			get;
			set;
		}

		public Vect2F Translation
		{
			get;
			set;
		}

		public float Rotation
		{
			get;
			set;
		}

		public string Url
		{
			get;
			set;
		}

		public TextureAddressingMode AddressingMode
		{
			get;
			set;
		}

		/// <summary>
		/// The defaults leave the texture untransformed: scale (1, 1), zero translation and
		/// rotation, wrap addressing. Url starts null, so applying a new modifier before a URL is
		/// set clears the material's texture.
		/// </summary>
		public TextureModifier()
			: base(2)
		{
			TextureEnabled = true;
			Scale = new Vect2F(1, 1);
			Translation = Vect2F.Zero;
			Rotation = 0f;
			AddressingMode = TextureAddressingMode.Wrap;
		}

		protected override void ApplyToChild(IAppearanceModifier child)
		{
			var asMatRef = child as MaterialReference;
			if (asMatRef != null)
			{
				ApplyToMaterialReference(asMatRef);
			}

			var asTexMod = child as TextureModifier;
			if (asTexMod != null)
			{
				ApplyToSelf(asTexMod);
			}
		}

		private void ApplyToMaterialReference(MaterialReference mr)
		{
			// A disabled modifier or a null URL removes any texture already on the calculated
			// material rather than leaving it in place.
			if (TextureEnabled && Url != null)
			{
				// A new TextureData is built on every call, so two materials never receive the
				// same instance from this method.
				var data = new TextureData
				           	{
				           		TextureUrl = Url,
				           		TextureScale = Scale,
				           		TextureAddressingMode = AddressingMode,
				           		TextureRotation = Rotation,
				           		TextureTranslation = Translation
				           	};

				mr.CalculatedMaterial.TextureData = data;
			}
			else
			{
				mr.CalculatedMaterial.TextureData = null;
			}
		}

		private void ApplyToSelf(TextureModifier child)
		{
			child.TextureEnabled = TextureEnabled;
			child.Scale = Scale;
			child.Rotation = Rotation;
			child.Translation = Translation;
			child.Url = Url;
			child.AddressingMode = AddressingMode;
		}

		/// <summary>
		/// The copy carries all six settings, matching what ApplyToSelf propagates.
		/// </summary>
		protected override AppearanceModifier DuplicateLocalData(DuplicationContext context)
		{
			return new TextureModifier
				       {
					       AddressingMode = AddressingMode,
					       Rotation = Rotation,
					       Scale = Scale,
					       TextureEnabled = TextureEnabled,
					       Translation = Translation,
					       Url = Url
				       };
		}


		public override bool ConfictsWith(IAppearanceModifier other)
		{
			return other is TextureModifier;
		}
	}
}
