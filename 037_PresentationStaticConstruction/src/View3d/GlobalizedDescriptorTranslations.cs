using System.Collections.Generic;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// The texts a property grid shows for an object's properties and categories in place of
    /// their names: by name, the translated text.
    /// </summary>
    public class GlobalizedDescriptorTranslations
    {
        public GlobalizedDescriptorTranslations()
        {
            GlobalizedDisplayNameDictionary = new Dictionary<string, string>();
            GlobalizedCategoryDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// The texts of the names and categories, each (name, message id), in the translation
        /// context; a name without a text keeps its name.
        /// </summary>
        public GlobalizedDescriptorTranslations(string context, IEnumerable<KeyValuePair<string, int>> displayNames, IEnumerable<KeyValuePair<string, int>> categories)
            : this()
        {
            Translation translation = Translation.amadeusTranslationInterface;
            translation.Begin(context);
            foreach (KeyValuePair<string, int> name in displayNames)
                GlobalizedDisplayNameDictionary[name.Key] = translation.TranslateMessage(name.Value, name.Key);
            foreach (KeyValuePair<string, int> category in categories)
                GlobalizedCategoryDictionary[category.Key] = translation.TranslateMessage(category.Value, category.Key);
            translation.End();
        }

        public Dictionary<string, string> GlobalizedDisplayNameDictionary { get; private set; }

        public Dictionary<string, string> GlobalizedCategoryDictionary { get; private set; }
    }
}
