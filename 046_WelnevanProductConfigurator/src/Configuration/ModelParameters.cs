/*
 * Stores named string parameters from ModelParameter elements, optionally on top of a base
 * ModelParameters node. Loading fills a dictionary where a repeated name overwrites the earlier
 * value. Saving writes each entry unless the base node holds the same name with an equal value, so
 * only overrides and additions are kept. No defaults exist; a missing element leaves the
 * dictionary empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductModeling;
using Welnevan.MathF.LinearAlgebra;


namespace Welnevan.ProductConfigurator.Configuration
{
	public class ModelParameters : ConfigurationNode
	{
    #region Properties
    /// <summary>
    /// Yields null when the base node is not a ModelParameters, which then behaves as if there were
    /// no base.
    /// </summary>
    private new ModelParameters Base => base.Base as ModelParameters;

    #endregion Properties

    public ModelParameters(ProductLibrary library, XContainer parentXml, ConfigurationNode basedOn) : base(library, parentXml, basedOn)
    {
    }

    private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

		#region ConfigurationNode Members
    #region Load
    protected override void Load(XContainer elementXml)
    {
			// Each ModelParameter needs both name and value attributes, otherwise reading throws
			// NullReferenceException.
			foreach (KeyValuePair<string, string> set in from el in elementXml.Descendants("ModelParameter") select new KeyValuePair<string, string>(el.Attribute("name").Value, el.Attribute("value").Value))
			{
				AddParameter(set.Key, set.Value);
			}
		}

    protected override void CreateDefault()
    { }
		#endregion Load

    protected override void SaveTo(XElement elementXml)
    {
      foreach (KeyValuePair<string, string> current in this._parameters)
      {
        // With a base, only entries whose value differs from the base's or that the base lacks are
        // saved; entries equal to the base are dropped.
        bool shouldSave = this.Base == null || !this.Base._parameters.ContainsKey(current.Key) || this.GetParameter(current.Key) != null;
        // Example: the base has "w"="10". This node's "w"="10" is skipped; "w"="12" is saved as
        // 12, from current.Value.
        if (shouldSave)
        {
          elementXml.Add(new XElement("ModelParameter",
                                      new XAttribute("name", current.Key),
                                      new XAttribute("value", current.Value)));
        }
      }
    }
		#endregion ConfigurationNode Members

    /// <summary>
    /// Inserts or overwrites, so a duplicate name keeps the last value given.
    /// </summary>
    public void AddParameter(string key, string value)
    {
      if (_parameters.ContainsKey(key))
      {
        _parameters[key] = value;
        return;
      }
      
      _parameters.Add(key, value);
    }

    #region Get parameter(s)
    private string GetParameter(string key) { return GetParameter(param => param._parameters, key, this); }

    /// <summary>
    /// With no base, returns the local value. When both nodes hold the key, it returns the base's
    /// value only if the two differ and null if they are equal. Every other case gives null; SaveTo
    /// only tests the result for null.
    /// </summary>
    private string GetParameter(Func<ModelParameters, Dictionary<string, string>> getFunc, string key, ModelParameters st)
    {
      Dictionary<string, string> value = getFunc(st);
      
      if (this.Base == null && value != null && value.ContainsKey(key))
        return value[key];
      
      if ((this.Base != null && getFunc(this.Base).ContainsKey(key)) && (value != null && value.ContainsKey(key)))
      {
        if (getFunc(this.Base)[key] != value[key])
          return getFunc(this.Base)[key];
        
        return null;
      }

      return null;
    }
    #endregion Get parameter(s)
	}
}
