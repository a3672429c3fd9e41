/*
 * Delegate type for handlers that take a sender and MapControlEventArgs.
 */
namespace WindLoad
{
    public delegate void MapControlEventHandler(object sender, MapControlEventArgs me);
}
