/*
 * Keeps the library's list of languages and sets the library's current language from it. Each
 * Language entry has an id, a display name and a default flag. Languages are read from Language
 * elements, or "en"/English is added when no element exists. The list is written back and can be
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling;
using System.Xml.Linq;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductConfigurator.Configuration
{
	public class Languages : ConfigurationNode, IEnumerable<Languages.Language>
  {
    public Languages(ProductLibrary library, XContainer parentXml) : base(library, parentXml, null)
    {
		}

		/// <summary>
		/// This initializer runs before the base constructor calls Load or CreateDefault, so the
		/// list exists when they add to it.
		/// </summary>
		private List<Language> _languages = new List<Language>();

    #region ConfigurationNode Members
		/// <summary>
		/// Adds 'en' as language if no language has been defined by the user.
		/// </summary>
    protected override void CreateDefault()
    {
			// The default entry also becomes the library's current language.
			_languages.Add(new Language("en", "English", true));
			Library.CurrentLanguageId = "en";
    }

    #region Load
    protected override void Load(XContainer elementXml)
    {
			// Descendants finds Language elements at any depth; an element missing its id or name
			// attribute throws NullReferenceException.
			foreach (XElement element in elementXml.Descendants("Language"))
			{
				bool defaultLanguage = false;
				XAttribute att_standard = element.Attribute("default");
				// An absent or unparsable "default" attribute leaves the language as non-default.
				if (att_standard != null)
					bool.TryParse(att_standard.Value, out defaultLanguage);
				
				_languages.Add(
					new Language(
						element.Attribute("id").Value,
						element.Attribute("name").Value,
						defaultLanguage
					)
				);
        // When several elements are marked default, the last one read sets the current language.
        if (defaultLanguage)
          Library.CurrentLanguageId = element.Attribute("id").Value;
			}
    }
    #endregion Load
    #region Save
    /// <summary>
    /// Language elements go inside an inner "Languages" element within the one Save creates. Load
    /// still finds them because it searches all descendants.
    /// </summary>
    protected override void SaveTo(XElement elementXml)
    {
			XElement spawnLanguages = new XElement("Languages");
			foreach (Language language in _languages)
			{
				spawnLanguages.Add(SaveTo(language));
			}
			elementXml.Add(spawnLanguages);
    }

    private XElement SaveTo(Language language)
    {
			// Only the default language gets a "default" attribute, written as "True"; the element
			// name from GetType() is "Language", the same name Load searches for.
			if (language.Default)
				return new XElement(language.GetType().Name,
					new XAttribute("id", language.Id),
					new XAttribute("name", language.Name),
					new XAttribute("default", language.Default.ToString())
				);
			else
				return new XElement(language.GetType().Name,
					new XAttribute("id", language.Id),
					new XAttribute("name", language.Name)
				);
		#endregion Save
		}
		#endregion ConfigurationNode Members

		#region IEnumerable<Language> Members

		public IEnumerator<Language> GetEnumerator()
		{
			return _languages.GetEnumerator();
		}

		#endregion IEnumerable Members

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _languages.GetEnumerator();
		}

		#endregion IEnumerable Members

		public class Language
		{
			public string Id { get; set; }
			public string Name { get; set; }
			public bool Default { get; set; }

			public Language(string id, string name, bool isDefault)
			{
				Id = id;
				Name = name;
				Default = isDefault;
			}

			/// <summary>
			/// Returns only the id, e.g. "en", not the display name.
			/// </summary>
			public override string ToString()
			{
				return Id;
			}
		}
	}
}
