/*
 * Describes a grid manager dialog that is set up from an unfolding of covering planes and a
 * configuration, then shown modally, and that exposes a grid polygon group.
 */
using System.Windows.Forms;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using RenviRen.Common;
using RenviRen.Structure.GridManager;

namespace Presentation.Winforms.Framework.Tools {
    /// <summary>
    ///     defines methods required to show the grid manager dialog
    /// </summary>
    public interface IGridManagerDialog {
        void InitCPEditingGridPolygonGroup(IUnfolding unfolding,
                                           ExtendedGridManagerConfiguration configuration);

        RenviRenGridPolygonGroup GridPolygonGroup { get; }
        /// <summary>
        /// Matches Form.ShowDialog, so a Windows Forms form can implement this member directly.
        /// </summary>
        DialogResult ShowDialog();
    }
}
