namespace Welnevan.FileWatcher
{
	/// <summary>
	/// The enumaration used to determine which event occurred.
	/// </summary>
	public enum ArgumentType
	{
		FileSystem,
		Renamed,
		Error,
		StandardEvent,
		/// <summary>
		/// Marks path availability changes rather than file events.
		/// </summary>
		PathAvailability
	}
}
