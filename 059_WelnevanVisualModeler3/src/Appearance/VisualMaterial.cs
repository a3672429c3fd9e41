/*
 * A material with a name, diffuse, specular and emissive colours, specular power, alpha, optional
 * texture data, and wireframe and shadow flags. As an appearance modifier it has priority 0 and an
 * empty Calculate. It hands itself to a MaterialReference child through UpdateMaterialValue and
 * throws for any other child. Clone and Duplicate copy it with the texture data cloned as well.
 * Equality compares the rendering fields but not Name, and ToProxy turns it into an H3D material
 * proxy.
 */
using System;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math;
using Welnevan.ProductModeling;
using Welnevan.Serialization;
using Welnevan.Serialization.Serializers;
using System.Text;
using Welnevan.Serialization.Attributes;
using Welnevan.H3D;

namespace Welnevan.VisualModeler3.Appearance
{
	/// <summary>
	/// Old files store this type under the legacy type name, whatever their version (known or not); they are read through
	/// LegacyMaterialDeserializer instead of the default serializer.
	/// </summary>
	[UseLegacyDeserializer(typeof(LegacyMaterialDeserializer), new string[] { "?" }, OldTypeName = "Welnevan.ProductConfigurator.VisualModel.Types.NamedMaterial")]
	[UseLegacyDeserializer(typeof(LegacyMaterialDeserializer), new string[] { ">=0.0" }, OldTypeName = "Welnevan.ProductConfigurator.VisualModel.Types.NamedMaterial")]
	public class VisualMaterial : IVisualMaterial, IAppearanceModifier, IH3DSerializable, IEquatable<VisualMaterial>, IDuplicatable
	{
		// A new material is opaque (alpha 1) and receives shadows; its colours and specular power
		// keep their default values.
		public VisualMaterial()
		{
			Alpha = 1.0f;
			ReceiveShadows = true;
		}

		public string Name { get; set; }

		public float SpecularPower { get; set; }

		public Vect3F DiffuseColor { get; set; }

		public Vect3F SpecularColor { get; set; }

		public Vect3F EmissiveColor { get; set; }

		public float Alpha { get; set; }

		public TextureData TextureData { get; set; }

		public bool Wireframe { get; set; }
		public bool ReceiveShadows { get; set; }

		// Only the upper bound is capped, so a negative factor gives negative components; alpha,
		// specular and emissive are left untouched.
		public void Brighten(float value)
		{
			// Multiplies the diffuse colour by the factor, then combines it with Vect3F.One using
			// MinCoords, taking the smaller value per coordinate.
			DiffuseColor = Vect3F.MinCoords(Vect3F.One, DiffuseColor*value);
		}

		// A named material prints only its name. An unnamed one always shows diffuse and adds
		// alpha only when it is approximately below 1. It adds specular or emissive only when they
		// are not approximately zero, and texture data when present. For example, an unnamed
		// material with alpha 0.5 prints "Diffuse: <diffuse>, Alpha: 0.5".
		public override string ToString()
		{
			if (string.IsNullOrEmpty(Name))
			{
				var builder = new StringBuilder(string.Format("Diffuse: {0}", DiffuseColor));

				if (ApproximateComparer.Default.IsLess(Alpha, 1.0f))
				{
					builder.Append(string.Format(", Alpha: {0}", Alpha));
				}

				if (!SpecularColor.ApproximateEquals(Vect3F.Zero))
					builder.Append(string.Format(", Specular: {0}", SpecularColor));

				if (!EmissiveColor.ApproximateEquals(Vect3F.Zero))
					builder.Append(string.Format(", Emissive: {0}", EmissiveColor));

				if (TextureData != null)
				{
					builder.Append(string.Format(", TextureData: [{0}]", TextureData));
				}
				return builder.ToString();
			}
			return Name;
		}

		// Texture data is cloned rather than shared, so changing the copy's texture does not reach
		// the original; every other field is copied by assignment.
		public VisualMaterial Clone()
		{
			return new VisualMaterial
				       {
					       Alpha = Alpha,
					       DiffuseColor = DiffuseColor,
					       EmissiveColor = EmissiveColor,
					       SpecularColor = SpecularColor,
					       SpecularPower = SpecularPower,
					       Wireframe = Wireframe,
					       ReceiveShadows = ReceiveShadows,
						   TextureData =  TextureData == null ? null : TextureData.Clone(),
						   Name = Name
				       };
		}

		// Name is not compared, and floats use exact equality. The static Equals handles a null
		// texture on either side: two nulls count as equal.
		public bool Equals(VisualMaterial other)
		{
			return Alpha == other.Alpha &&
				   DiffuseColor == other.DiffuseColor &&
				   EmissiveColor == other.EmissiveColor &&
				   SpecularColor == other.SpecularColor &&
				   SpecularPower == other.SpecularPower &&
				   Wireframe == other.Wireframe &&
				   ReceiveShadows == other.ReceiveShadows &&
				   TextureData.Equals(TextureData, other.TextureData);
		}

		// A material is the source of values and has nothing to compute, so this does nothing.
		void IAppearanceModifier.Calculate(AppearanceUpdateCache cache)
		{
		}

		// Any other IVisualMaterial conflicts, including another VisualMaterial.
		bool IAppearanceModifier.ConfictsWith(IAppearanceModifier other)
		{
			return other is IVisualMaterial;
		}

		// The cast result is only used after the type check below, so the null case has already
		// thrown.
		void IAppearanceModifier.ApplyToChild(IAppearanceModifier child)
		{
			var reference = child as MaterialReference;
			if (!(child is MaterialReference))
				throw new InvalidOperationException("Child of a Material (as IAppearanceModifier) should be a MaterialReference!");

			reference.UpdateMaterialValue(this);
		}

		// Priority 0 is below the 1 and 2 used by the modifiers in this namespace.
		int IAppearanceModifier.Priority
		{
			get { return 0; }
		}

		public object Duplicate(DuplicationContext context)
		{
			return Clone();
		}

		// Null or any object that is not a VisualMaterial compares unequal.
		public override bool Equals(object obj)
		{
			var asMat = obj as VisualMaterial;
			if (asMat == null)
				return false;
			return Equals(asMat);
		}

		/// <summary>
		/// Only diffuse, alpha and texture feed the hash, so equal materials with different
		/// names hash the same.
		/// </summary>
		public override int GetHashCode()
		{
			// Every field mixed in here is also compared by Equals, so materials that compare
			// equal hash the same; the texture term is added only when texture data exists.
			int hash = DiffuseColor.GetHashCode() * 31 + Alpha.GetHashCode();
			if (TextureData != null)
			{
				hash = hash*31 + TextureData.GetHashCode();
			}
			return hash;
		}

		// Wireframe and ReceiveShadows are not carried into the proxy, and the texture data is
		// converted through the context's own proxy lookup.
		public IH3DProxy ToProxy(H3DSerializationContextBase context)
		{
			return new MaterialProxy()
			       	{
			       		Name = Name,
			       		Alpha = Alpha,
			       		DiffuseColor = DiffuseColor,
			       		EmissiveColor = EmissiveColor,
			       		SpecularColor = SpecularColor,
			       		SpecularPower = SpecularPower,
			       		TextureData = context.ToProxy<TextureDataProxy>(TextureData)
			       	};
		}
	}
}
