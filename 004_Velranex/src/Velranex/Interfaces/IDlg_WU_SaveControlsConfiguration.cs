namespace Velranex
{
    /// <summary>An editor that keeps the layout of its controls for the next time it opens (the piece article editor).</summary>
    public interface IDlg_WU_SaveControlsConfiguration
    {
    }
}
