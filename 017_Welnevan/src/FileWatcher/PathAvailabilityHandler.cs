/*
 * Event handler signature for path availability notifications.
 */
namespace Welnevan.FileWatcher
{
    public delegate void PathAvailabilityHandler(object sender, PathAvailablitiyEventArgs e);
}
