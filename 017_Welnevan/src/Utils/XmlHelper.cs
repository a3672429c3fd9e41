/*
 * Extension helpers that write common values into System.Xml nodes as attributes or CDATA and read
 * them back. The XmlNode writers format numbers with the invariant culture and the matching
 * readers parse with it, so files read the same across locales; Vect2, Vect3 and Matrix3x3 are
 * stored as child elements with one attribute per component. The XmlNode readers throw when an
 * attribute is missing or malformed, while the XElement readers at the end mostly return defaults
 * instead. Binary data and bitmaps are kept as base64 text inside a CDATA section.
 */
using System;
using System.Linq;
using System.Xml;
using System.Globalization;
using System.Xml.Linq;

using Welnevan.Math.LinearAlgebra;
using System.IO;
using System.Drawing;

namespace Welnevan.Utils
{
    /// <summary>
    /// XML serialization extension methods for common types.
    /// </summary>
    public static class XmlHelper
    {
        #region Serialization

        /// <summary>
        /// Adds an attribute to a XMLNode.
        /// </summary>
        public static void AddAttribute(this XmlNode node, string name, string value)
        {
            XmlAttribute attrib = node.OwnerDocument.CreateAttribute(name);
            attrib.Value = value;
            node.Attributes.Append(attrib);
        }
        public static void AddAttribute(this XmlNode node, string name, int value)
        {
            XmlAttribute attrib = node.OwnerDocument.CreateAttribute(name);
            attrib.Value = value.ToString(CultureInfo.InvariantCulture);
            node.Attributes.Append(attrib);
        }
        public static void AddAttribute(this XmlNode node, string name, float value)
        {
            XmlAttribute attrib = node.OwnerDocument.CreateAttribute(name);
            attrib.Value = value.ToString(CultureInfo.InvariantCulture);
            node.Attributes.Append(attrib);
        }
        public static void AddAttribute(this XmlNode node, string name, double value)
        {
            XmlAttribute attrib = node.OwnerDocument.CreateAttribute(name);
            attrib.Value = value.ToString(CultureInfo.InvariantCulture);
            node.Attributes.Append(attrib);
        }
        /// <summary>
        /// Writes "True" or "False", which GetBoolAttribute accepts in any letter case.
        /// </summary>
        public static void AddAttribute(this XmlNode node, string name, bool value)
        {
            XmlAttribute attrib = node.OwnerDocument.CreateAttribute(name);
            attrib.Value = value ? bool.TrueString : bool.FalseString;
            node.Attributes.Append(attrib);
        }
        /// <summary>
        /// Uses the default Guid format, 32 hex digits with hyphens, which the Guid constructor in
        /// GetGuidAttribute reads back.
        /// </summary>
        public static void AddAttribute(this XmlNode node, string name, Guid value)
        {
            XmlAttribute attrib = node.OwnerDocument.CreateAttribute(name);
            attrib.Value = value.ToString();
            node.Attributes.Append(attrib);
        }
        /// <summary>
        /// Creates a child element with the caller's name, gives it x and y attributes and appends
        /// it; ExtractVect2 reads the same layout.
        /// </summary>
        public static void AddNode(XmlNode parentNode, string name, Vect2 vect)
        {
            XmlNode node = parentNode.OwnerDocument.CreateElement(name);
            AddAttribute(node, "x", vect.x);
            AddAttribute(node, "y", vect.y);
            parentNode.AppendChild(node);
        }
        public static void AddNode(XmlNode parentNode, string name, Vect3 vect)
        {
            XmlNode node = parentNode.OwnerDocument.CreateElement(name);
            AddAttribute(node, "x", vect.x);
            AddAttribute(node, "y", vect.y);
            AddAttribute(node, "z", vect.z);
            parentNode.AppendChild(node);
        }

        /// <summary>
        /// Adds a <see cref="Matrix3x3"/> node. This node matches the inner floating-point array.
        /// </summary>
        public static void AddNode(XmlNode parentNode, string name, Matrix3x3 m)
        {
            // Attribute names are zero-based row and column while the fields are one-based, so
            // m.m23 is written as m12; ExtractMatrix3x3 applies the same mapping in reverse.
            XmlNode node = parentNode.OwnerDocument.CreateElement(name);
            AddAttribute(node, "m00", m.m11);
            AddAttribute(node, "m01", m.m12);
            AddAttribute(node, "m02", m.m13);
            AddAttribute(node, "m10", m.m21);
            AddAttribute(node, "m11", m.m22);
            AddAttribute(node, "m12", m.m23);
            AddAttribute(node, "m20", m.m31);
            AddAttribute(node, "m21", m.m32);
            AddAttribute(node, "m22", m.m33);
            parentNode.AppendChild(node);
        }


        #endregion


        #region Deserialization


        /// <summary>
        /// Returns true if the node has the named attribute.
        /// </summary>
        public static bool HasAttribute(this XmlNode node, string name)
        {
            // Attributes is null for nodes that cannot carry attributes, such as text nodes, so
            // those report false instead of throwing.
            return node.Attributes != null && node.Attributes[name] != null;
        }

        /// <summary>
        /// Returns the value of the named attribute.
        /// </summary>
        public static string GetAttribute(this XmlNode node, string name)
        {
            if (HasAttribute(node, name))
            {
                return node.Attributes[name].Value;
            }
            // A missing attribute raises a plain Exception that names it, and the typed getters
            // below pass it on unchanged.
            throw new Exception(string.Format("Attribute \"{0}\" not found", name));
        }

        /// <summary>
        /// Returns the value of the named attribute as a <see cref="int"/>.
        /// </summary>
        public static int GetIntAttribute(this XmlNode node, string name)
        {
            return int.Parse(GetAttribute(node, name), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the value of the named attribute as a <see cref="int"/>.
        /// </summary>
        public static int GetHexAttribute(XmlNode node, string name)
        {
            // The text must be bare hex digits, because NumberStyles.HexNumber rejects a 0x
            // prefix. Eight digits with the top bit set give a negative value: FFFFFFFF gives -1.
            return int.Parse(GetAttribute(node, name), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the value of the named attribute as a <see cref="float"/>.
        /// </summary>
        public static float GetFloatAttribute(this XmlNode node, string name)
        {
            return float.Parse(GetAttribute(node, name), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the value of the named attribute as a <see cref="double"/>.
        /// </summary>
        public static double GetDoubleAttribute(XmlNode node, string name)
        {
            return double.Parse(GetAttribute(node, name), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the value of the named attribute as a <see cref="bool"/>.
        /// </summary>
        public static bool GetBoolAttribute(this XmlNode node, string name)
        {
            string value = GetAttribute(node, name);
            // Case-insensitive, so "true", "TRUE" and "True" all give true; anything else,
            // including 1 or 0, throws.
            if (value.Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase)) return true;
            if (value.Equals(bool.FalseString, StringComparison.InvariantCultureIgnoreCase)) return false;
            throw new ArgumentException(string.Format("Attribute \"{0}\" is not a Boolean.", name));
        }

        /// <summary>
        /// Returns the value of the named attribute as a <see cref="Guid"/>.
        /// </summary>
        public static Guid GetGuidAttribute(this XmlNode node, string name)
        {
            return new Guid(GetAttribute(node, name));
        }

        public static Color GetHexColorAttribute(XmlNode node, string name)
        {
            try
            {
                string val = GetAttribute(node, name);
                // Skips the first two characters and reads three two-digit hex pairs as red, green
                // and blue, so 0xFF8000 gives 255, 128, 0. Alpha is always 255, and characters
                // after the eighth are ignored.
                int r = Convert.ToInt32(val.Substring(2, 2), 16);
                int g = Convert.ToInt32(val.Substring(4, 2), 16);
                int b = Convert.ToInt32(val.Substring(6, 2), 16);
                return Color.FromArgb(r, g, b);
            }
            catch
            {
                // Any failure, whether a missing attribute, a short string or a non-hex pair,
                // turns into this ArgumentException, and the original message is lost.
                throw new ArgumentException(string.Format("Attribute {0} has an invalid format.", name));
            }
        }

        /// <summary>
        /// Extracts a <see cref="Vect2"/> from a <see cref="XmlNode"/> of type Vect2.
        /// </summary>
        public static Vect2 ExtractVect2(XmlNode node)
        {
            // Both values are parsed as double with the invariant culture; a missing or malformed
            // attribute throws.
            double x = GetDoubleAttribute(node, "x");
            double y = GetDoubleAttribute(node, "y");
            return new Vect2(x, y);
        }
        /// <summary>
        /// Extracts a <see cref="Vect3"/> from a <see cref="XmlNode"/> of type Vect3.
        /// </summary>
        public static Vect3 ExtractVect3(XmlNode node)
        {
            double x = GetDoubleAttribute(node, "x");
            double y = GetDoubleAttribute(node, "y");
            double z = GetDoubleAttribute(node, "z");
            return new Vect3(x, y, z);
        }

        /// <summary>
        /// Extracts a <see cref="Matrix3x3"/> from a <see cref="XmlNode"/> of type Matrix3x3.
        /// </summary>
        public static Matrix3x3 ExtractMatrix3x3(XmlNode node)
        {
            Matrix3x3 m = Matrix3x3.Identity;
            m.m11 = GetDoubleAttribute(node, "m00");
            m.m12 = GetDoubleAttribute(node, "m01");
            m.m13 = GetDoubleAttribute(node, "m02");
            m.m21 = GetDoubleAttribute(node, "m10");
            m.m22 = GetDoubleAttribute(node, "m11");
            m.m23 = GetDoubleAttribute(node, "m12");
            m.m31 = GetDoubleAttribute(node, "m20");
            m.m32 = GetDoubleAttribute(node, "m21");
            m.m33 = GetDoubleAttribute(node, "m22");
            return m;
        }

        public static Bitmap GetBitmapFromCData(XmlNode pHoldingNode)
        {
            // The MemoryStream is not disposed here; a GDI+ bitmap built from a stream needs that
            // stream open for the bitmap's lifetime.
            return new Bitmap(new MemoryStream(GetBytesFromCData(pHoldingNode)));
        }

        /// <summary>
        /// Encodes as PNG whatever the bitmap's source format, then stores the base64 text in a
        /// CDATA child of a new element, returned unattached for the caller to append.
        /// </summary>
        public static XmlNode SaveBitmapToCData(XmlDocument pDocument, Bitmap pBitmap, string pNodeName)
        {
            string base64;
            using (MemoryStream mstream = new MemoryStream())
            {
                pBitmap.Save(mstream, System.Drawing.Imaging.ImageFormat.Png);
                base64 = Convert.ToBase64String(mstream.ToArray());
            }
            var cdata = pDocument.CreateCDataSection(base64);
            XmlElement node = pDocument.CreateElement(pNodeName);
            node.AppendChild(cdata);
            return node;
        }

        /// <summary>
        /// Same layout as SaveBitmapToCData but for raw bytes; GetBytesFromCData reverses it.
        /// </summary>
        public static XmlNode SaveToCData(XmlDocument pDocument, byte[] pBytes, string pNodeName)
        {
            var node = StringToCData(pDocument, pNodeName, Convert.ToBase64String(pBytes));
            return node;
        }

        public static byte[] GetBytesFromCData(XmlNode pHoldingNode)
        {
            // Expects the CDATA section as the very first child; whitespace or any other node
            // there makes the as cast give null and the read fail.
            var base64 = (pHoldingNode.ChildNodes[0] as XmlCDataSection).Value;
            var bytes = Convert.FromBase64String(base64);
            return bytes;
        }

        private static XmlNode StringToCData(XmlDocument pDocument, string pNodeName, string pString)
        {
            var cdata = pDocument.CreateCDataSection(pString);
            XmlElement node = pDocument.CreateElement(pNodeName);
            node.AppendChild(cdata);
            return node;
        }
        #endregion

        /// <summary>
        /// Searches every level below the container, not only direct children.
        /// </summary>
        public static bool HasDescendants(this XContainer container, XName name)
        {
            return container.Descendants(name).Any();            
        }

        public static string FirstDescendantValue(this XContainer container, XName name)
        {
            // Returns the text of the first match in document order, which includes text of nested
            // elements, or null when there is none.
            return HasDescendants(container, name) ? container.Descendants(name).First().Value : null;
        }

        public static bool HasAttribute(this XElement element, XName name)
        {
            return element.Attribute(name) != null;
        }

        public static string GetAttribute(this XElement element, XName name)
        {
            return HasAttribute(element, name) ? element.Attribute(name).Value : null;
        }

        /// <summary>
        /// A missing attribute gives 0; Convert.ToInt32 parses with the current culture and throws
        /// on bad text.
        /// </summary>
        public static int GetIntAttribute(this XElement element, XName name)
        {
            return HasAttribute(element, name) ? Convert.ToInt32(element.Attribute(name).Value) : 0;
        }

        public static bool GetBoolAttribute(this XElement element, XName name)
        {
            // A missing attribute counts as true; a present value goes through Convert.ToBoolean,
            // which accepts True or False in any case and throws otherwise.
            return HasAttribute(element, name) ? Convert.ToBoolean(element.Attribute(name).Value) : true;
        }

        public static float GetFloatAttribute(this XElement element, XName name)
        {
            // Unlike its neighbours it has no default: the explicit float conversion throws when
            // the attribute is missing and parses present text in XML number format.
            return (float)element.Attribute(name);
        }

        public static Color GetColorAttribute(this XElement element, XName name)
        {
            try
            {
                // ColorTranslator.FromHtml accepts #RRGGBB and named colors; a missing or
                // unparseable value falls back to White instead of throwing.
                return HasAttribute(element, name) ? ColorTranslator.FromHtml(element.Attribute(name).Value) : Color.White;
            }
            catch
            {
                return Color.White;
            }
        }
    }
}
