namespace Presentation.Winforms.Framework.Tools.GridManager.Tools {
    /// <summary>
    /// Interface providing information if a selected MultiSegment should be locked in place.
    /// </summary>
    public interface ILockOutlineInfoProvider {
        /// <summary>
        /// When true, the selected MultiSegment should stay locked in place.
        /// </summary>
        bool LockOutline { get; }
    }
}
