/*
 * Holds the client's language list and model export list as two child settings nodes. The base
 * constructor either loads them from the element named after this class or creates defaults. Each
 * child then looks for its own named element under whatever container it is given.
 */
using Welnevan.ProductModeling;
using System.Xml.Linq;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductConfigurator.Configuration
{
	public class ClientSettings : ConfigurationNode
	{
    #region Properties

    public Languages Languages
    {
      get;
            private set;
    }

    public ModelExports ModelExports
    {
      get;
            private set;
    }

    #endregion Properties
		public ClientSettings(ProductLibrary library, XContainer parentXml) : base(library, parentXml, null)
    {
		}

		#region ConfigurationNode Members
		protected override void CreateDefault()
		{
			Languages = new Languages(Library, null);
			ModelExports = new ModelExports(Library, null);
		}

    #region Load
    protected override void Load(XContainer elementXml)
    {
			// Both children get this node's element as their parent, so each searches it for an
			// element named after its own class and otherwise falls back to its own defaults.
			Languages = new Languages(Library, elementXml);
			ModelExports = new ModelExports(Library, elementXml);
    }
		#endregion Load
		#region Save
    protected override void SaveTo(XElement elementXml)
    {
			XElement root = new XElement("ClientSettings");
			Languages.Save(elementXml);
			ModelExports.Save(elementXml);
			elementXml.Add(root);

		#endregion Save
		}
		#endregion ConfigurationNode Members
	}
}
