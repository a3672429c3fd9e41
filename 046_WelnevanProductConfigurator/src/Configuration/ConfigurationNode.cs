/*
 * Base class for settings nodes stored as XML. The constructor looks for a child element named
 * after the node (XmlNodeName) under the parent container: it calls Load when the element exists
 * and CreateDefault when it does not. Save wraps SaveTo's output in a new element of that name and
 * appends it to the given container. An optional Base node supplies fallback values through
 * GetBool, GetFloat and GetVect3, where null or NaN means unset. The static helpers load and save
 * floats and vectors with NaN standing for a missing value.
 */
using System;
using System.Xml.Linq;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.MathF.LinearAlgebra;
using System.Globalization;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.Configuration
{
  public abstract class ConfigurationNode
  {
    protected abstract void Load(XContainer elementXml);
    protected abstract void CreateDefault();
    protected abstract void SaveTo(XElement elementXml);

    protected internal ProductLibrary Library { get; }

    protected ConfigurationNode Base { get; }
    internal XContainer Parent { get; private set; }

    protected string MainRootPath => Library.MainRoot.Path;

    /// <summary>
    /// Load or CreateDefault runs inside this constructor, before any derived constructor body;
    /// derived field initializers have already run at that point, so collections they create are
    /// ready.
    /// </summary>
    protected ConfigurationNode(ProductLibrary library, XContainer parentXml, ConfigurationNode basedOn)
    {
      this.Library = library;
      this.Base = basedOn;
      this.Parent = parentXml;
      if (parentXml != null)
      {
        XContainer elementXml = parentXml.Element(XmlNodeName);
        if (elementXml != null)
        {
          Load(elementXml);
          return;
        }
      }
      CreateDefault();
    }

    /// <summary>
    /// Defaults to the runtime class name, so a Languages instance reads and writes an element
    /// called "Languages".
    /// </summary>
    protected virtual string XmlNodeName => GetType().Name;

    public void Save(XContainer parentXml)
    {
      XElement root = new XElement(XmlNodeName);
      SaveTo(root);
      parentXml.Add(root);
    }

    /// <summary>
    /// A null from this node defers to the value taken from Base; if that is null too, the result
    /// is false.
    /// </summary>
    protected bool GetBool<TNode>(Func<TNode, bool?> getFunc) where TNode : ConfigurationNode
    {
      bool? value = getFunc((TNode)this);
      if (value != null)
        return value.Value;
      
      value = getFunc((TNode)this.Base);
      return value != null && value.Value;
    }

    /// <summary>
    /// NaN from st counts as unset; Base's value is then returned as it is, which may itself be
    /// NaN.
    /// </summary>
    protected float GetFloat<TNode>(System.Func<TNode, float> getFunc, TNode st) where TNode : ConfigurationNode
    {
      float value = getFunc(st);
      if (!float.IsNaN(value))
        return value;

      if (this.Base != null)
        return getFunc((TNode)this.Base);
      
      return float.NaN;
    }

    /// <summary>
    /// A vector with any NaN component counts as unset and defers to Base, or gives Vect3F.NaN
    /// without one.
    /// </summary>
    protected Vect3F GetVect3<TNode>(Func<TNode, Vect3F> getFunc, TNode st) where TNode : ConfigurationNode
    {
      Vect3F v = getFunc(st);
      if (IsValidVect3F(v))
        return v;
     
      if (Base != null)
        return getFunc((TNode)Base);
      
      return Vect3F.NaN;
    }

    protected static bool IsValidVect3F(Vect3F v)
    {
      return !float.IsNaN(v.x) && !float.IsNaN(v.y) && !float.IsNaN(v.z);
    }

    /// <summary>
    /// A missing child element or a missing attribute both give NaN rather than an error.
    /// </summary>
    protected static float LoadFloat(XContainer elementXml, string childName, string attribute)
    {
      XElement element = elementXml.Element(childName);
      if (element == null)
        return float.NaN;

      return LoadFloat(element, attribute);
    }

    protected static float LoadFloat(XElement elementXml, string attribute)
    {
      XAttribute attribute2 = elementXml.Attribute(attribute);
      if (attribute2 == null)
        return float.NaN;
      // Invariant culture makes "1.5" parse the same on every locale; text that is not a number
      // throws FormatException.
      return float.Parse(attribute2.Value, CultureInfo.InvariantCulture);
    }

    protected static Vect3F LoadVect3F(XContainer elementXml, string name)
    {
      XElement element = elementXml.Element(name);
      if (element == null)
        return Vect3F.NaN;
      
      // Each absent component becomes NaN, which makes the whole vector invalid for IsValidVect3F.
      return new Vect3F(LoadFloat(element, "x"), LoadFloat(element, "y"), LoadFloat(element, "z"));
    }

    /// <summary>
    /// NaN values write nothing, so an unset value loads back as NaN on the next read.
    /// </summary>
    protected static void SaveFloatIntoElement(float value, XElement parentElement, string childElementName, string attrName)
    {
      if (!float.IsNaN(value))
      {
        XElement element = new XElement(childElementName);
        SaveFloatInto(value, element, attrName);
        parentElement.Add(element);
      }
    }

    protected static void SaveFloatInto(float value, XElement element, string attrName)
    {
      if (!float.IsNaN(value))
      {
        // XAttribute formats a float value with XmlConvert, which is culture-invariant and matches
        // the InvariantCulture parse in LoadFloat.
        XAttribute attribute = new XAttribute(attrName, value);
        element.Add(attribute);
      }
    }
  }
}
