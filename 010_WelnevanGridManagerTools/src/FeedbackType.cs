namespace Welnevan.GridManager.Tools
{
    /// <summary>
    /// Defines the type of feedback.
    /// </summary>
    internal enum FeedbackType
    {
        /// <summary>
        /// There will be no feedback.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The background will show a color change.
        /// </summary>
        Background = 1,

        /// <summary>
        /// Not documented here; taken from its name and the value 3 for BackgroundInvalid, this
        /// looks like a notification without a colour change.
        /// </summary>
        Invalid = 2,

        /// <summary>
        /// The background will show a color change and there will be a notification.
        /// </summary>
        BackgroundInvalid = 3
    }
}
