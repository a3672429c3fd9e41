/*
 * Abstract base for settings nodes tied to a FunctionalityFlags value, optionally based on another
 * FunctionalitySettings for fallback values. Its CreateDefault does nothing, so a node with no XML
 * element keeps only what the subclass sets itself.
 */
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductConfigurator.Configuration
{
  public abstract class FunctionalitySettings : ConfigurationNode
  {
    #region ConfigurationNode Members

    protected override void CreateDefault() { }

    #endregion ConfigurationNode Members

    #region Properties

    protected internal abstract FunctionalityFlags FunctionalityType { get; }

    #endregion Properties

    public FunctionalitySettings(ProductLibrary library, XContainer parentXml, FunctionalitySettings basedOn) : base(library, parentXml, basedOn)
    {
    }
  }
}
