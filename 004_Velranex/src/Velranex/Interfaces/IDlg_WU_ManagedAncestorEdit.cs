namespace Velranex
{
    /// <summary>An embedded editor: shows the current object and writes the user's input back.</summary>
    public interface IDlg_WU_ManagedAncestorEdit : IDlg_WU_ManagedAncestor
    {
        void InitControlsFromObject();

        void SaveControlsToObjects();
    }
}
