using HMerge.Base;

namespace HMerge
{
    public delegate void LeafNodeEventHandler(object sender, LeafNodeViewModel.LeafNodeEventArgs e);

    public delegate void OriginalViewCallback();

    /// <summary>
    /// Which tree a pane shows and which way a double-click merges.
    /// </summary>
    public enum Side
    {
        Left,
        Right
    }
}
