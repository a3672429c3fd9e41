/*
 * Stores per-product configuration: one FunctionalitySettings entry for each functionality type a
 * manager handles, plus model parameters. Load and CreateDefault both run
 * LoadOrCreateFuncSettings, which walks every functionality manager and type and either loads
 * settings from XML or creates defaults, basing each on the library's default product settings
 * when those exist. Lookups return the first stored entry whose type matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Welnevan.ProductConfigurator.Configuration
{
	//----------------------------------------------------------------
	public class ProductSettings : ConfigurationNode
	{
		//------------------------------------------------------------
		#region Properties

		//-----------------------------------------------------------
		public ModelParameters ModelParameters { get; private set; }

		//-----------------------------------------------------------
		#endregion // Properties

		//------------------------------------------------------------
		#region Privates

		//-----------------------------------------------------------
		private List<FunctionalitySettings> _functionalitySettings = new List<FunctionalitySettings>();

		//-----------------------------------------------------------
		#endregion // Privates

		//------------------------------------------------------------
		#region Constructors

		//-----------------------------------------------------------
		public ProductSettings(ProductLibrary library, XContainer parentXml, ConfigurationNode basedOn)
			: base(library, parentXml, basedOn)
		{
		}

		//-----------------------------------------------------------
		#endregion // Constructors

		//------------------------------------------------------------
		protected override string XmlNodeName
		{
			// With no base node this object is the library-wide default, so it uses the
			// DefaultProductSettings element name.
			get { return Base == null ? "DefaultProductSettings" : "ProductSettings"; }
		}

		//------------------------------------------------------------
		protected override void Load(XContainer elementXml)
		{
			LoadOrCreateFuncSettings((bs, ftype, mgr) => mgr.TryLoadFunctionalitySettings(Library, ftype, bs, elementXml),
			                         elementXml);
		}

		//------------------------------------------------------------
		protected override void CreateDefault()
		{
			LoadOrCreateFuncSettings((bs, ftype, mgr) => mgr.TryCreateDefaultFunctionalitySettings(Library, ftype, bs),
			                         null);
		}

		//------------------------------------------------------------
		private void LoadOrCreateFuncSettings(Func<FunctionalitySettings, FunctionalityFlags, IFunctionalityManager, FunctionalitySettings> creationFunc, XContainer elementXml)
		{
			// Every manager is paired with every known functionality type, skipping types not set
			// in its ManagedFunctionalityTypes.
			foreach (var fman in Library.FunctionalityManagers)
			{
				foreach (FunctionalityFlags ftype in ProductLibrary.ListAllFunctionalityTypes())
				{
					if (!fman.ManagedFunctionalityTypes.HasFlag(ftype))
						continue;

					// Base settings come from the library's default product settings, or are null
					// when Library.Settings is unset.
					var baseSetting = Library.Settings == null ? null : Library.Settings.DefaultProductSettings.GetFunctionalitySettings(ftype);

					var creation = creationFunc(baseSetting, ftype, fman);
					// A manager may return null to provide nothing for a type; such results are
					// not stored.
					if (creation != null)
						_functionalitySettings.Add(creation);
				}
			}

			var basedOnModel = Library.Settings == null ? null : Library.Settings.DefaultProductSettings.ModelParameters;
			// Model parameters are created last, from the same element, with the default product
			// settings' parameters as their base.
			ModelParameters = new ModelParameters(Library, elementXml, basedOnModel);
		}
		//------------------------------------------------------------
		protected override void SaveTo(XElement elementXml)
		{
			foreach (FunctionalitySettings fs in _functionalitySettings)
				fs.Save(elementXml);
			ModelParameters.Save(elementXml);
		}
		//------------------------------------------------------------
		public FunctionalitySettings GetFunctionalitySettings(FunctionalityFlags functionalityType)
		{
			// Returns the first match or null; if two managers produced settings for the same
			// type, the later one is never returned.
			return _functionalitySettings.FirstOrDefault(fs => fs.FunctionalityType == functionalityType);
		}

		//------------------------------------------------------------
		public VisualModelSettingsBase VisualModelSettings
		{
			get { return GetFunctionalitySettings(FunctionalityFlags.VisualModel) as VisualModelSettingsBase; }
		}
		//------------------------------------------------------------
		public TSettings GetFunctionalitySettings<TSettings>() where TSettings : FunctionalitySettings
		{
			// Matches the exact runtime type only, so a subclass of TSettings is not found; no
			// match yields null.
			return (TSettings) (object) _functionalitySettings.FirstOrDefault(fs => fs.GetType() == typeof (TSettings));
		}
	}
}
