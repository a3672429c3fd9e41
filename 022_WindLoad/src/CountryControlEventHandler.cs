/*
 * Delegate type for handlers that take a sender and CountryControlEventArgs.
 */
namespace WindLoad
{
    public delegate void CountryControlEventHandler(object sender, CountryControlEventArgs e);
}
