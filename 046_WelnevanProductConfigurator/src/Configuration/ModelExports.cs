/*
 * Keeps a list of model export entries, each pairing a display name with a type string. The
 * entries are loaded from ModelExport elements and written back the same way. No default entries
 * exist, so a missing element gives an empty list that can be enumerated.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling;
using System.Xml.Linq;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductConfigurator.Configuration
{
	public class ModelExports : ConfigurationNode, IEnumerable<ModelExports.ModelExport>
  {
    public ModelExports(ProductLibrary library, XContainer parentXml) : base(library, parentXml, null)
    {
		}

		/// <summary>
		/// Initialized before the base constructor calls Load, so Load can add to it.
		/// </summary>
		private List<ModelExport> _modelExports = new List<ModelExport>();

    #region ConfigurationNode Members
    protected override void CreateDefault()
    {
    }

    #region Load
    protected override void Load(XContainer elementXml)
    {
			// Matches ModelExport elements at any depth; a missing displayName or type attribute
			// throws NullReferenceException.
			foreach (XElement element in elementXml.Descendants("ModelExport"))
			{
				_modelExports.Add(
					new ModelExport(
						element.Attribute("displayName").Value,
						element.Attribute("type").Value
					)
				);
			}
    }
    #endregion Load
    #region Save
    /// <summary>
    /// Entries go inside an inner "ModelExports" element within the one Save creates; Load's
    /// descendant search still reaches them.
    /// </summary>
    protected override void SaveTo(XElement elementXml)
    {
			XElement root = new XElement("ModelExports");
			foreach (ModelExport modelExport in _modelExports)
			{
				root.Add(SaveTo(modelExport));
			}
			elementXml.Add(root);
    }

    private XElement SaveTo(ModelExport modelExport)
    {
			// The element name from GetType() is "ModelExport", which is what Load searches for.
			return
				new XElement(modelExport.GetType().Name,
					new XAttribute("displayName", modelExport.DisplayName),
					new XAttribute("type", modelExport.Type)
				);
		#endregion Save
		}
		#endregion ConfigurationNode Members

		#region IEnumerable<ModelExport> Members

		public IEnumerator<ModelExport> GetEnumerator()
		{
			return _modelExports.GetEnumerator();
		}

		#endregion IEnumerable<ModelExport> Members

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _modelExports.GetEnumerator();
		}

    #endregion IEnumerable Members

    public class ModelExport
    {
      public string DisplayName { get; set; }
      public string Type { get; set; }

      public ModelExport(string displayName, string type)
      {
        this.DisplayName = displayName;
        this.Type = type;
      }
    }
  }
}
