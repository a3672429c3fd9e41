/*
 * Wraps one fixed string as an ILocalizableString, with no per-locale translations.
 */
namespace Welnevan.ProductModeling
{
    public class DefaultLocalizableString : ILocalizableString
    {
        private string _value;

        public DefaultLocalizableString(string value)
        {
            _value = value;
        }
        public string GetValue()
        {
            return _value;
        }

        /// <summary>
        /// The locale argument is ignored, so every locale, null included, gets the constructor's
        /// string.
        /// </summary>
        public string GetValue(string locale)
        {
            return _value;
        }
    }
}
