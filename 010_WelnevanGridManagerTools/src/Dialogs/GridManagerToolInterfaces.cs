using Welnevan.GridManager.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.Tools.Dialogs
{
    /// <summary>
    /// Definition of the popup interface implemented by all dialogs.
    /// </summary>
    public interface IPopupDialog
    {
        /// <summary>
        /// Opens the popup
        /// </summary>
        bool OpenPopup();
    }

    /// <summary>
    /// Definition of the interface to be implemented by 'distance' dialogs.
    /// </summary>
    public interface IDistanceDialog : IPopupDialog
    {
        /// <summary>
        /// Gets the distance
        /// </summary>
        double Distance { get; }
    }

    /// <summary>
    /// Defintion of the interface to be implemented by 'change bay size' dialogs.
    /// </summary>
    public interface IChangeBaySizeDialog : IPopupDialog
    {
        /// <summary>
        /// Gets the thickness 
        /// </summary>
        double Thickness { get; }

        /// <summary>
        /// Gets the bay expansion mode
        /// </summary>
        BayExtensionMode BayExtensionMode { get; }
    }

    /// <summary>
    /// Defines the interface to be implemeented by 'position' dialogs.
    /// </summary>
    public interface IPositionDialog : IPopupDialog
    {
        /// <summary>
        /// Gets the position
        /// </summary>
        Vect2 Position { get; }
    }

    /// <summary>
    /// Defines the interface to be implemented by resource selector dialogs.
    /// </summary>
    public interface IResourceSelectorDialog : IPopupDialog
    {
        /// <summary>
        /// Gets/Sets a value that determines whether profile mirroring is enabled.
        /// </summary>
        bool EnableProfileMirroring { get; set; }

        /// <summary>
        /// Gets the selected resource
        /// </summary>
        WireframeResource SelectedResource { get; }

        /// <summary>
        /// Gets a value indicating whether the profile has been mirrored.
        /// </summary>
        bool MirrorProfile { get; }
    }
}
