/*
 * Plain managed value holding an ID, two descriptions and the language of the second. It wraps no
 * native pointer, so it has nothing to release.
 */
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 875, DefaultLabel = "Choice")]
    public class Choice
    {
        /// <summary>
        /// Set only by CreateFrom; the properties have no setters, so a Choice does not change
        /// after it is created.
        /// </summary>
        private int _id;
        private string _description;
        private string _alphaDescription;
        private eLanguageCode _alphaLanguage;

        [ContextProperty(TranslateID = 129, DefaultLabel = "ID")]
        public int ID
        {
            get
            {
                return _id;
            }
        }

        [ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
        public string Description
        {
            get
            {
                return _description;
            }
        }

        [ContextProperty(TranslateID = 980, DefaultLabel = "Alpha Description")]
        public string AlphaDescription
        {
            get
            {
                return _alphaDescription;
            }
        }

        [ContextProperty(TranslateID = 611, DefaultLabel = "Alpha Language")]
        public eLanguageCode AlphaLanguage
        {
            get
            {
                return _alphaLanguage;
            }
        }

        /// <summary>
        /// Copies the four arguments as given, with no validation, so null strings stay null. The
        /// implicit public constructor still exists, so new Choice() gives ID 0 and null
        /// descriptions.
        /// </summary>
        public static Choice CreateFrom(int id, string description, string alphaDescription, eLanguageCode alphaLanguage)
        {
            Choice choice = new Choice();
            choice._id = id;
            choice._description = description;
            choice._alphaDescription = alphaDescription;
            choice._alphaLanguage = alphaLanguage;
            return choice;
        }
    }
}
