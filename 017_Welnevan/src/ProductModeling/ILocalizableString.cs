/*
 * A string that can be read in a default form or for a named locale.
 */
namespace Welnevan.ProductModeling
{
    public interface ILocalizableString
    {
        string GetValue();
        string GetValue(string locale);
    }
}
