/*
 * Declares the factory signature used to create sum holder dialogs.
 */
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Tools
{
    /// <summary>
    /// Takes top and bottom distances and an orientation.
    /// </summary>
    public delegate ISumHolderDialog CreateSumHolderDialogDelegate(double topd, double bottomd, Orientation orientation);
}
