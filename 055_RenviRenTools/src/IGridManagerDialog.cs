/*
 * Abstracts a Windows Forms dialog initialised from an unfolding and configuration, shown modally,
 * and exposing a grid polygon group.
 */
using System.Windows.Forms;
using RenviRen.Tools.GridManager.CPMultiselection;
using RenviRen.Structure.GridManager;

namespace RenviRen.Tools
{
    public interface IGridManagerDialog
    {
        void InitCPEditingGridPolygonGroup(IUnfolding unfolding, ExtendedGridManagerConfiguration configuration);

        RenviRenGridPolygonGroup GridPolygonGroup { get; }

        DialogResult ShowDialog();
    }
}
