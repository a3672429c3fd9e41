/*
 * Converts colors between script values, text and the framework's Vect3F, whose three components
 * hold red, green and blue scaled from 0..255 down to 0..1. ColorType is the type descriptor:
 * text, Ruby-style arrays and integers come in through StringToFrameworkObject and
 * ConvertToFrameworkObjectImpl, and each ends in ArrayToRGB, HexToRGB or a direct divide by 255.
 * ScriptColor wraps a Vect3F for scripts and exposes it again as 0..255 integers through its
 * indexer. XmlProfileDocumentDefinition registers the Profiles.xml document under the library's
 * Data root and adds folder contents to file enumeration for product libraries.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.Typing;
using Welnevan.ProductConfigurator.Utils;
using IronRuby.Runtime;
using IronRuby.Builtins;
using LegacyCMF = Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductConfigurator.CommonTypes
{
	/****************************************/
	public class ColorType : UserTypeDescriptor
	{
		// new color type "name in rb file", "name in exception messages"
		public ColorType()
			: base("color", "Color", true, typeof(Vect3F), typeof(ScriptColor))
		{
		}

		public static readonly ColorType Instance = new ColorType();

		/****************************************/
		protected override object StringToFrameworkObject(string str, ScriptInterpreter scriptInterpreter)
		{// "0,125,30" or "[0,125,30]" oder [0,25,47]
			// Only an exact empty string takes this path and yields a default Vect3F instead of
			// being parsed.
			if (str.Equals(""))
			{
				// Switch of color
				return new Vect3F();
			}
			// Strips surrounding blanks and brackets, so "[0,125,30]" and " 0,125,30 " both reduce
			// to "0,125,30".
			str = str.Trim().TrimStart('[').TrimEnd(']');

			// Text starting with 0x is passed whole to HexToRGB; this check reads the first two
			// characters, so the text must have at least two.
			if (str[0] == '0' && str[1] == 'x')
				return HexToRGB(str); // hexadecimal input
			// Only the first three comma-separated parts are read, each parsed with the invariant
			// culture so a dot is always the decimal separator, then divided by 255; "0,125,30"
			// gives (0, 0.490, 0.118).
			string[] splitStr = str.Split(',');
			float r = float.Parse(splitStr[0].Trim(), CultureInfo.InvariantCulture);
			float g = float.Parse(splitStr[1].Trim(), CultureInfo.InvariantCulture);
			float b = float.Parse(splitStr[2].Trim(), CultureInfo.InvariantCulture);
			return new Vect3F(r / 255.0f, g / 255.0f, b / 255.0f);
		}

		//-----------------------------------------------------------
		protected override object ConvertToFrameworkObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
		{
			// Script arrays arrive as IList<object>; any other source is cast to int and treated
			// as a packed hex color.
			IList<object> array = sourceObject as IList<object>;

			if (array != null)
			{
				return ArrayToRGB(array);
			}
			else
			{
				// hex to rgb
				string hex = ((int)sourceObject).ToString("X");
				// The integer is formatted as uppercase hex without leading zeros, so 255 becomes
				// "FF" and is passed on as "0xFF".
				if (!string.IsNullOrEmpty(hex))
				{
					return HexToRGB("0x" + hex);
				}
				else
				{
					return new ToFrameworkObjectConversionFailedException(sourceObject, this);
				}
			}
		}

		//-----------------------------------------------------------
		protected override object ConvertToScriptObjectImpl(object sourceObject, ScriptInterpreter scriptInterpreter)
		{
			// A ScriptColor is returned as is; any other source goes through the framework
			// conversion above and is wrapped, so the cast requires that conversion to produce a
			// Vect3F.
			if (sourceObject is ScriptColor)
				return sourceObject;
			else
				return new ScriptColor((Vect3F)ConvertToFrameworkObjectImpl(sourceObject, scriptInterpreter));
		}

		/****************************************/
		protected override string FrameworkObjectToString(object frameworkObject, ScriptInterpreter scriptInterpreter)
		{
			// Writes the 0..255 form that StringToFrameworkObject reads; the int cast truncates,
			// so 0.5 becomes 127 rather than 128.
			var rgb = (Vect3F)frameworkObject;
			return string.Format("{0},{1},{2}", (int)(rgb.x * 255), (int)(rgb.y * 255), (int)(rgb.z * 255));
		}
		//-----------------------------------------------------------
		/* Convert Array to RGB */
		public static Vect3F ArrayToRGB(IList<object> array)
		{
			// Only indices 0..2 are read, so the list must hold at least three numbers that
			// NumericType.ToSingle accepts.
			float r = NumericType.ToSingle(array[0]) / 255.0f;
			float g = NumericType.ToSingle(array[1]) / 255.0f;
			float b = NumericType.ToSingle(array[2]) / 255.0f;
			return new Vect3F(r, g, b);
		}
		public static RubyArray RGBToRubyArray(Vect3F rgb)
		{
			return new RubyArray(new[] { (int)(rgb.x * 255), (int)(rgb.y * 255), (int)(rgb.z * 255) });
		}
		//-----------------------------------------------------------
		/* Convert Hexadecimal to RGB */
		public static Vect3F HexToRGB(string hex)
		{
			// Null or empty text gives Vect3F.Zero; otherwise ColorTranslator.FromHtml parses the
			// string and its R, G and B bytes are scaled to 0..1, leaving alpha out.
			if (!string.IsNullOrEmpty(hex))
			{
				Color color = ColorTranslator.FromHtml(hex);
				float r = color.R;
				float g = color.G;
				float b = color.B;
				return new Vect3F(r / 255.0f, g / 255.0f, b / 255.0f);
			}
			return Vect3F.Zero;
		}
	}

	//------------------------------------------------------------
	public class XmlProfileDocumentDefinition : LegacyCMF.XmlDocumentDefinition
	{
		//------------------------------------------------------------
		protected XmlProfileDocumentDefinition(LegacyCMF.IObjectManager rootManager, IEnumerable<LegacyCMF.IObjectManager> managers, IEnumerable<string> searchPatterns)
			: base(rootManager, managers, searchPatterns)
		{
		}

		public override IEnumerable<FileInfo> EnumerateFiles(LegacyCMF.LibraryRoot root)
		{
			// Libraries other than ProductLibrary use the base enumeration unchanged.
			if (!(Library is ProductLibrary))
				return base.EnumerateFiles(root);

			List<FileInfo> files = base.EnumerateFiles(root).ToList();

			// For each search pattern, the files lying directly in each matching folder under the
			// root are added to the base list; folders whose name contains .svn are skipped, and
			// files in nested subfolders are not added.
			foreach (string p in SearchPatterns)
			{
				// A pattern is expanded only when the parent folder of root plus pattern exists,
				// so a missing folder adds nothing.
				if (Directory.Exists(Path.GetDirectoryName(Path.Combine(root.Directory.FullName, p))))
				{
					var q = from d in root.Directory.EnumerateDirectories(p)
									where !d.Name.Contains(".svn")
									select d;

					foreach (DirectoryInfo directory in q)
					{
						IEnumerable<FileInfo> fis = directory.EnumerateFiles();
						files.AddRange(fis);
					}

				}
			}

			return files;
		}

		//------------------------------------------------------------
		public static void Register(ProductLibrary library)
		{
			// The single search pattern is Profiles.xml under the configured Data root, which
			// LibraryRoots keeps relative to the main root.
			string profilefilepath = Path.Combine(library.Settings.LibraryRoots.Data, "Profiles.xml");

			library.Register<XmlProfileDefinitionCollection, XmlProfileDefinition>();

			List<LegacyCMF.IObjectManager> managers = new List<LegacyCMF.IObjectManager>();
			managers.Add(library.GetManager(typeof(XmlProfileDefinitionCollection)));
			managers.Add(library.GetManager(typeof(XmlProfileDefinition)));
			// The collection manager, first in the list, becomes the document's root manager.
			var xtdm = new XmlProfileDocumentDefinition(managers.First(), managers, new[] { profilefilepath });
			library.Register(xtdm);
		}
	}


	//-----------------------------------------------------------
	public class ScriptColor : IScriptObject
	{

		Vect3F _value;

		public ScriptColor(Vect3F value)
		{
			_value = value;
		}
		//----------------------------------------------------------------
		public object __ExtractFrameworkObject(ScriptInterpreter scriptInterpreter)
		{
			return _value;
		}
		//----------------------------------------------------------------
		public override string ToString()
		{
			int r = C(_value.x);
			int g = C(_value.y);
			int b = C(_value.z);
			// Uses the same 255 scale as ColorType, so 1.0 shows as 255.
			return string.Format("(r:{0} g:{1} b:{2}", r, g, b);
		}
		//----------------------------------------------------------------
		private static int C(float f)
		{
			return (int) (f*255f);
		}
		//----------------------------------------------------------------
		private static float F(int c)
		{
			// Inverse of C for one channel: 255 maps to 1.0 and 0 to 0.
			return c/255f;
		}
		//----------------------------------------------------------------
		public int this[int idx]
		{
			get {
				// Indices 0, 1 and 2 select red, green and blue as 0..255 integers; any other
				// index throws ArgumentException.
				switch (idx)
				{
					case 0: return C(_value.x);
					case 1: return C(_value.y);
					case 2: return C(_value.z);
					default: throw new ArgumentException("Indexing color: index must be in range 0..2!");
				}
			}
			set {
				// Writes store value/255 in the matching component without clamping, so 510 would
				// store 2.0.
				switch (idx)
				{
					case 0: _value.x = F(value); break;
					case 1: _value.y = F(value); break;
					case 2: _value.z = F(value); break;
					default: throw new ArgumentException("Indexing color: index must be in range 0..2!");
				}
			}
		}
	}
}
