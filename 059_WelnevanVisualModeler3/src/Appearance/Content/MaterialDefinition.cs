/*
 * Holds a named material's colour, opacity, wireframe and texture settings, optionally as
 * overrides on a category material, and turns them into a VisualMaterial for rendering.
 * Deserialize resets defaults, copies the category's values, then lets each XML attribute that is
 * present override them. Serialize writes every value for a root material, but only the values
 * that differ from the category when one is set, so loading restores the rest from the category.
 * Texture rotation is stored here in degrees: CreateProductObject converts it to radians and
 * LoadFromMaterial converts it back. MaterialContentUtils offers invariant-culture parsers for
 * byte, float, bool and comma-separated RGB attribute values.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.Appearance.Content
{
	[Managed]
	[EnableStaticProxyGeneration]
	public class MaterialDefinition : ManagedDefinition<VisualMaterial>
	{
		/// <summary>
		/// Key of the definition; Serialize writes it as the "ID" attribute for a root material and
		/// as "Name" for one with a category, and Deserialize accepts either.
		/// </summary>
		[Id]
		public virtual string Name { get; set; }

		/// <summary>
		/// Defaults to Name on load when the XML has none, and is written out only when it is
		/// non-empty and differs from Name, so a round trip keeps it.
		/// </summary>
		public virtual string DisplayName { get; set; }

		/// <summary>
		/// Read and written as the "Opacity" attribute; Init sets it to 1 before any category or
		/// XML value is applied.
		/// </summary>
		public virtual float Alpha { get; set; }
		public virtual float SpecularPower { get; set; }
		public virtual ColorRGB DiffuseColor { get; set; }
		public virtual ColorRGB SpecularColor { get; set; }
		public virtual ColorRGB EmissiveColor { get; set; }
		public virtual bool Wireframe { get; set; }

		public virtual bool TextureEnabled { get; set; }
		public virtual bool MixColor { get; set; }
		public virtual TextureAddressingMode TextureAddressingMode { get; set; }
		public virtual bool TextureMirrorX { get; set; }
		public virtual bool TextureMirrorY { get; set; }
		/// <summary>
		/// In degrees; CreateProductObject passes it through Deg2Rad, so 90 here becomes about
		/// 1.5708 on the VisualMaterial.
		/// </summary>
		public virtual float TextureRotation { get; set; }
		/// <summary>
		/// A negative value carries mirroring: Deserialize negates the loaded scale when TexMirX is
		/// true, and CreateProductObject passes the sign through unchanged.
		/// </summary>
		public virtual float TextureScaleX { get; set; }
		public virtual float TextureScaleY { get; set; }
		public virtual float TextureTranslationX { get; set; }
		public virtual float TextureTranslationY { get; set; }
		public virtual string TextureUrl { get; set; }
		/// <summary>
		/// Base material whose values this one starts from on load; when set, Serialize writes only
		/// the values that differ from it.
		/// </summary>
		public virtual MaterialDefinition Category { get; set; }

		/// <summary>
		/// For each colour and scalar, the category's value is taken only when it compares equal to
		/// this object's own; texture data is built only when TextureEnabled is true, otherwise it
		/// is null.
		/// </summary>
		protected override VisualMaterial CreateProductObject()
		{
			var result = new VisualMaterial
			                      {
			                          Name = this.Name,
			                              Alpha = this.Category == null ? this.Alpha : this.Category.Alpha != this.Alpha ? this.Alpha : this.Category.Alpha,
			                              SpecularPower = this.Category == null ? this.SpecularPower : this.Category.SpecularPower != this.SpecularPower ? this.SpecularPower : this.Category.SpecularPower,
			                              DiffuseColor = this.Category == null ? this.DiffuseColor : this.Category.DiffuseColor != this.DiffuseColor ? this.DiffuseColor : this.Category.DiffuseColor,
			                              SpecularColor = this.Category == null ? this.SpecularColor : this.Category.SpecularColor != this.SpecularColor ? this.SpecularColor : this.Category.SpecularColor,
			                              EmissiveColor = this.Category == null ? this.EmissiveColor : this.Category.EmissiveColor != this.EmissiveColor ? this.EmissiveColor : this.Category.EmissiveColor,
			                              Wireframe = this.Category == null ? this.Wireframe : this.Category.Wireframe != this.Wireframe ? this.Wireframe : this.Category.Wireframe,

			                              TextureData = this.TextureEnabled ? new TextureData
			                                                                      {
			                                                                          MixColor = this.MixColor,
			                                                                          TextureAddressingMode = this.TextureAddressingMode,
			                                                                          TextureRotation = MathX.Deg2Rad(this.TextureRotation),
			                                                                          TextureScale = new Vect2F(this.TextureScaleX, this.TextureScaleY),
			                                                                          TextureTranslation = new Vect2F(this.TextureTranslationX, this.TextureTranslationY),
			                                                                          TextureUrl = this.TextureUrl,
			                                                                      } : null,
			                      };
			return result;
		}

		/// <summary>
		/// After the base copy, every field is copied onto a MaterialDefinition clone; colours go
		/// through ctx.Duplicate, while Category is assigned directly, so clone and source refer to
		/// the same category object. A clone of another type gets only the base copy.
		/// </summary>
		protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
		{
			base.CopyDataIntoClone(clone, ctx);

			var m = clone as MaterialDefinition;
			if (m == null) return;

			m.Name = this.Name;
			m.DisplayName = this.DisplayName;
			m.Alpha = this.Alpha;
			m.SpecularPower = this.SpecularPower;
			m.DiffuseColor = ctx.Duplicate(this.DiffuseColor);
			m.SpecularColor = ctx.Duplicate(this.SpecularColor);
			m.EmissiveColor = ctx.Duplicate(this.EmissiveColor);
			m.Wireframe = this.Wireframe;
			m.TextureEnabled = this.TextureEnabled;
			m.MixColor = this.MixColor;
			m.TextureAddressingMode = this.TextureAddressingMode;
			m.TextureMirrorX = this.TextureMirrorX;
			m.TextureMirrorY = this.TextureMirrorY;
			m.TextureRotation = this.TextureRotation;
			m.TextureScaleX = this.TextureScaleX;
			m.TextureScaleY = this.TextureScaleY;
			m.TextureTranslationX = this.TextureTranslationX;
			m.TextureTranslationY = this.TextureTranslationY;
			m.TextureUrl = this.TextureUrl;
			m.Category = this.Category;
		}

		protected override System.Xml.Linq.XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
		{
			// The key attribute is "Name" when a category exists and "ID" otherwise; Deserialize
			// tries "Name" first, then "ID".
			var result = new System.Xml.Linq.XElement(name, new System.Xml.Linq.XAttribute(this.Category != null ? "Name" : "ID", this.Name));
			// A root material writes all values, with a null TextureUrl written as an empty
			// TexImage.
			if (this.Category == null)
			{
				if (!String.IsNullOrEmpty(this.DisplayName) && this.DisplayName != this.Name)
					result.Add(new XAttribute("DisplayName", this.DisplayName));
				result.Add(new XAttribute("Wireframe", this.Wireframe));
				result.Add(ctx.Serialize(this.DiffuseColor, "RGB"));
				result.Add(ctx.Serialize(this.SpecularColor, "SpecularColorRGB"));
				result.Add(ctx.Serialize(this.EmissiveColor, "EmissiveColorRGB"));
				result.Add(new XAttribute("SpecularPower", this.SpecularPower));
				result.Add(new XAttribute("Opacity", this.Alpha));
				result.Add(new XAttribute("TextureEnabled", this.TextureEnabled));
				result.Add(new XAttribute("TexImage", this.TextureUrl ?? ""));
				result.Add(new XAttribute("TexScaleX", this.TextureScaleX));
				result.Add(new XAttribute("TexScaleY", this.TextureScaleY));
				result.Add(new XAttribute("TexRot", this.TextureRotation));
				result.Add(new XAttribute("MixColor", this.MixColor));
				result.Add(new XAttribute("du", this.TextureTranslationX));
				result.Add(new XAttribute("dv", this.TextureTranslationY));
			}
			else
			{
				if (!String.IsNullOrEmpty(this.DisplayName) && this.DisplayName != this.Name)
					result.Add(new XAttribute("DisplayName", this.DisplayName));

				// Everything below is a delta: a value equal to the category's is left out and
				// comes back from the category on load. For example, with a category Alpha of 1
				// and an own Alpha of 0.5, only Opacity="0.5" is written.
				result.Add(new XAttribute("Category", this.Category.Name));

				if (this.Category.DiffuseColor != this.DiffuseColor)
					result.Add(ctx.Serialize(this.DiffuseColor, "RGB"));
				if (this.Category.EmissiveColor != this.EmissiveColor)
					result.Add(ctx.Serialize(this.EmissiveColor, "EmissiveColorRGB"));
				if (this.Category.SpecularColor != this.SpecularColor)
					result.Add(ctx.Serialize(this.SpecularColor, "SpecularColorRGB"));
				if (this.Category.SpecularPower != this.SpecularPower)
					result.Add(new XAttribute("SpecularPower", this.SpecularPower));
				if (this.Category.Alpha != this.Alpha)
					result.Add(new XAttribute("Opacity", this.Alpha));
				if (this.Category.Wireframe != this.Wireframe)
					result.Add(new XAttribute("Wireframe", this.Wireframe));

				if (this.Category.TextureEnabled != this.TextureEnabled)
					result.Add(new XAttribute("TextureEnabled", this.TextureEnabled));
				if (this.Category.TextureUrl != this.TextureUrl)
					result.Add(new XAttribute("TexImage", this.TextureUrl ?? ""));
				if (this.Category.TextureScaleX != this.TextureScaleX)
					result.Add(new XAttribute("TexScaleX", this.TextureScaleX));
				if (this.Category.TextureScaleY != this.TextureScaleY)
					result.Add(new XAttribute("TexScaleY", this.TextureScaleY));
				if (this.Category.TextureRotation != this.TextureRotation)
					result.Add(new XAttribute("TexRot", this.TextureRotation));
				if (this.Category.MixColor != this.MixColor)
					result.Add(new XAttribute("MixColor", this.MixColor));
				if (this.Category.TextureTranslationX != this.TextureTranslationX)
					result.Add(new XAttribute("du", this.TextureTranslationX));
				if (this.Category.TextureTranslationY != this.TextureTranslationY)
					result.Add(new XAttribute("dv", this.TextureTranslationY));
			}
			return result;
		}

		protected override void Deserialize(System.Xml.Linq.XElement xml, ManagedDeserializationContext ctx, params object[] args)
		{
			var nameAttr = xml.Attribute("Name");
			if (nameAttr == null)
				nameAttr = xml.Attribute("ID");
			this.Name = nameAttr != null ? nameAttr.Value : null;

			// A missing or whitespace-only name aborts the load, and the exception message
			// includes the current root path.
			if (String.IsNullOrWhiteSpace(this.Name))
				throw new Exception(string.Format("Invalid material definition in {0}: missing material name!", ctx.CurrentRootPath));

			this.DisplayName = xml.GetAttribute("DisplayName");
			if (String.IsNullOrEmpty(this.DisplayName))
				this.DisplayName = this.Name;

			// Init must run before the category copy and the attribute reads, so that anything
			// neither of them supplies falls back to its defaults.
			Init();

			var categoryAttr = xml.Attribute("Category");
			if (categoryAttr != null)
			{
				// The category is looked up by name through the context, so it must be resolvable
				// at this point for its values to be inherited.
				this.Category = ctx.GetObject<MaterialDefinition>(categoryAttr.Value);
			}

			// Category values are copied first so that the attribute reads below override only
			// what the XML states.
			if (this.Category != null)
			{
				this.Alpha = this.Category.Alpha;
				this.SpecularPower = this.Category.SpecularPower;
				this.DiffuseColor = this.Category.DiffuseColor;
				this.SpecularColor = this.Category.SpecularColor;
				this.EmissiveColor = this.Category.EmissiveColor;
				this.Wireframe = this.Category.Wireframe;

				this.TextureEnabled = this.Category.TextureEnabled;
				this.CopyTextureData(this.Category);
			}

			if (xml.HasAttribute("RGB"))
				this.DiffuseColor = ctx.Deserialize<ColorRGB>(xml.Attribute("RGB"));
			if (xml.HasAttribute("EmissiveColorRGB"))
				this.EmissiveColor = ctx.Deserialize<ColorRGB>(xml.Attribute("EmissiveColorRGB"));
			if (xml.HasAttribute("SpecularColorRGB"))
				this.SpecularColor = ctx.Deserialize<ColorRGB>(xml.Attribute("SpecularColorRGB"));
			if (xml.HasAttribute("SpecularPower"))
				this.SpecularPower = (float)xml.GetFloatAttribute("SpecularPower");
			if (xml.HasAttribute("Opacity"))
				this.Alpha = (float)xml.GetFloatAttribute("Opacity");
			if (xml.HasAttribute("wireframe"))
				this.Wireframe = xml.GetBoolAttribute("wireframe");
			if (xml.HasAttribute("TextureEnabled"))
				this.TextureEnabled = xml.GetBoolAttribute("TextureEnabled");
			if (xml.HasAttribute("TexImage"))
				this.TextureUrl = xml.GetAttribute("TexImage");
			if (xml.HasAttribute("MixColor"))
				this.MixColor = xml.GetBoolAttribute("MixColor");
			if (xml.HasAttribute("TexScaleX"))
				this.TextureScaleX = (float)xml.GetFloatAttribute("TexScaleX");
			if (xml.HasAttribute("TexScaleY"))
				this.TextureScaleY = (float)xml.GetFloatAttribute("TexScaleY");
			if (xml.HasAttribute("TexRot"))
				this.TextureRotation = (float)xml.GetFloatAttribute("TexRot");
			// Mirror flags are read after TexScaleX and TexScaleY, so they negate the scale just
			// loaded: TexScaleX="500" with TexMirX="true" gives -500.
			if (xml.HasAttribute("TexMirX"))
			{
				this.TextureMirrorX = xml.GetBoolAttribute("TexMirX");
				if (this.TextureMirrorX)
					this.TextureScaleX *= -1;
			}
			if (xml.HasAttribute("TexMirY"))
			{
				this.TextureMirrorY = xml.GetBoolAttribute("TexMirY");
				if (this.TextureMirrorY)
					this.TextureScaleY *= -1;
			}
			if (xml.HasAttribute("du"))
				this.TextureTranslationX = (float)xml.GetFloatAttribute("du");
			if (xml.HasAttribute("dv"))
				this.TextureTranslationY = (float)xml.GetFloatAttribute("dv");

			// Read after the lowercase "wireframe" attribute, so when both are present this one
			// decides.
			if (xml.HasAttribute("Wireframe"))
				this.Wireframe = xml.GetBoolAttribute("Wireframe");
		}

		/// <summary>
		/// With at least two arguments, args[0] becomes both Name and DisplayName and args[1]
		/// becomes the Category. An argument of the wrong type turns into null through the as
		/// casts, and with fewer arguments these stay unset.
		/// </summary>
		protected override void Initialize(IObjectManager mgr, params object[] args)
		{
			base.Initialize(mgr, args);

			if (args.Length < 2)
				return;

			this.Name = this.DisplayName = args[0] as string;
			this.Category = args[1] as MaterialDefinition;
		}

		/// <summary>
		/// Resets every field except Name, DisplayName and Category to the load defaults: fully
		/// opaque, specular power 2, black colours, texturing off with Wrap addressing, scale 1000
		/// on both axes and an empty URL.
		/// </summary>
		private void Init()
		{
			this.Alpha = 1;
			this.SpecularPower = 2;
			this.DiffuseColor = ColorRGB.Black;
			this.SpecularColor = ColorRGB.Black;
			this.EmissiveColor = ColorRGB.Black;
			this.Wireframe = false;
			this.TextureEnabled = false;
			this.MixColor = false;
			this.TextureAddressingMode = TextureAddressingMode.Wrap;
			this.TextureMirrorX = false;
			this.TextureMirrorY = false;
			this.TextureRotation = 0;
			this.TextureScaleX = 1000;
			this.TextureScaleY = 1000;
			this.TextureTranslationX = 0;
			this.TextureTranslationY = 0;
			this.TextureUrl = "";
		}

		public override string ToString()
		{
			return "MaterialDefinition: " + this.Name;
		}

		/// <summary>
		/// Copies every texture setting except TextureEnabled, which Deserialize copies on its own
		/// just before calling this.
		/// </summary>
		private void CopyTextureData(MaterialDefinition other)
		{
			this.MixColor = other.MixColor;
			this.TextureAddressingMode = other.TextureAddressingMode;
			this.TextureMirrorX = other.TextureMirrorX;
			this.TextureMirrorY = other.TextureMirrorY;
			this.TextureRotation = other.TextureRotation;
			this.TextureScaleX = other.TextureScaleX;
			this.TextureScaleY = other.TextureScaleY;
			this.TextureTranslationX = other.TextureTranslationX;
			this.TextureTranslationY = other.TextureTranslationY;
			this.TextureUrl = other.TextureUrl;
		}

		/// <summary>
		/// Overwrites this definition's appearance from a rendered material. A null material
		/// changes nothing, and null TextureData turns texturing off but leaves the earlier texture
		/// fields as they were.
		/// </summary>
		public void LoadFromMaterial(VisualMaterial material)
		{
			if (material == null) return;

			this.Alpha = material.Alpha;
			this.SpecularPower = material.SpecularPower;
			this.DiffuseColor = (ColorRGB)material.DiffuseColor;
			this.SpecularColor = (ColorRGB)material.SpecularColor;
			this.EmissiveColor = (ColorRGB)material.EmissiveColor;
			this.Wireframe = material.Wireframe;
			this.TextureEnabled = material.TextureData != null;

			if (!this.TextureEnabled) return;

			this.MixColor = material.TextureData.MixColor;
			this.TextureAddressingMode = material.TextureData.TextureAddressingMode;
			// Mirror flags are cleared; only the sign of the scale copied below keeps a mirrored
			// axis.
			this.TextureMirrorX = false;
			this.TextureMirrorY = false;
			// Brings rotation back from radians to the degrees this class stores.
			this.TextureRotation = MathX.Rad2Deg(material.TextureData.TextureRotation);
			this.TextureScaleX = material.TextureData.TextureScale.x;
			this.TextureScaleY = material.TextureData.TextureScale.y;
			this.TextureTranslationX = material.TextureData.TextureTranslation.x;
			this.TextureTranslationY = material.TextureData.TextureTranslation.y;
			this.TextureUrl = material.TextureData.TextureUrl;
		}
	}

	/// <summary>
	/// Invariant-culture parsing helpers for material XML attribute values, so decimal points parse
	/// the same way under any locale.
	/// </summary>
	internal static class MaterialContentUtils
	{
		/// <summary>
		/// Trims the text before parsing, so " 12" gives 12; text that is not numeric or lies
		/// outside 0 to 255 throws.
		/// </summary>
		public static Byte BYTE(string str)
		{
			return Byte.Parse(str.Trim(), CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Returns def, which is 1 unless given, when the attribute is absent; a value that is
		/// present but malformed throws.
		/// </summary>
		public static float FLOAT(XElement element, string attr, float def = 1F)
		{
			return element.Attribute(attr) == null ? def : Single.Parse(element.Attribute(attr).Value, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// An absent attribute means false; a present value must parse as a boolean, or
		/// Boolean.Parse throws.
		/// </summary>
		public static bool BOOL(XElement element, string attr)
		{
			return element.Attribute(attr) != null && Boolean.Parse(element.Attribute(attr).Value);
		}
		/// <summary>
		/// Accepts one value for grey or three for red, green and blue: "128" gives 128,128,128 and
		/// "10, 20,30" gives 10,20,30. Any other count throws.
		/// </summary>
		public static Byte[] RGB(XAttribute attr)
		{
			string[] parts = attr.Value.Split(',');
			switch (parts.Length)
			{
				case 1:
					Byte val = BYTE(parts[0]);
					return new[] { val, val, val };
				case 3:
					return new[] { BYTE(parts[0]), BYTE(parts[1]), BYTE(parts[2]) };
				default:
					throw new Exception("RGB attribute is in wrong format !");
			}
		}
	}
}
