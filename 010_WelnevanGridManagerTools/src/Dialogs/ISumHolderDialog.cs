using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Tools.Dialogs
{
    /// <summary>
    /// Defines an interface to display the InitialSumHolderDialog used to enter SumHolder parameters.
    /// </summary>
    public interface ISumHolderDialog : IPopupDialog
    {
        /// <summary>
        /// Gets the new top distance
        /// </summary>
        double TopDistance { get; }

        /// <summary>
        /// Gets the new bottom distance
        /// </summary>
        double BottomDistance { get; }

        /// <summary>
        /// Gets the new top change
        /// </summary>
        double TopChange { get; }

        /// <summary>
        /// Gets the new bottom change
        /// </summary>
        double BottomChange { get; }

        /// <summary>
        /// Sets the minimum values of the top and bottom distances
        /// </summary>
        void SetTopBottomBounds(double minTop, double minBottom);
    }
   
}
