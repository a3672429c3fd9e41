namespace Welnevan.AppFwExt.Workflow
{
	/// <summary>
	/// Values run 0 to 4 in declaration order, so reordering changes any stored or compared
	/// numbers.
	/// </summary>
	public enum PhaseGroupState
	{
		Uninitialized,
		Initialized,
		Deserialized,
		/// <summary>
		/// Loaded and not started yet: the same state as Deserialized.
		/// </summary>
		Deserializing = Deserialized,
		Running,
		Suspended
	}
}
