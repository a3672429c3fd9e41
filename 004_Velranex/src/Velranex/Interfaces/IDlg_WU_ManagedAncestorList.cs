namespace Velranex
{
    /// <summary>An embedded list: the objects under a node of the main tree.</summary>
    public interface IDlg_WU_ManagedAncestorList : IDlg_WU_ManagedAncestor
    {
        HN_TreeNode CurrentNode { get; }
    }
}
