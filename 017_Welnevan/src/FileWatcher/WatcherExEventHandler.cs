namespace Welnevan.FileWatcher
{
    /// <summary>
    /// Event handler signature for the watcher's extended events.
    /// </summary>
    public delegate void WatcherExEventHandler(object sender, WatcherExEventArgs e);
}
