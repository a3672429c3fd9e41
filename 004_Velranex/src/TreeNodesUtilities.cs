using System.Windows.Forms;

/// <summary>Helpers over the entries of the main tree.</summary>
public static class TreeNodesUtilities
{
	/// <summary>
	/// Rewrites the texts of the entry and, with recursive, of all entries below it, from their
	/// objects, so that a changed "show group codes" setting is seen.
	/// </summary>
	public static void RefreshTreeNodesShowGroupCodes(HN_TreeNode node, bool recursive)
	{
		if (node.ItemData != null)
		{
			node.Text = node.ItemData.NodeText();
		}
		if (recursive)
		{
			foreach (TreeNode child in node.Nodes)
			{
				if (child is HN_TreeNode treeNode)
				{
					RefreshTreeNodesShowGroupCodes(treeNode, true);
				}
			}
		}
	}
}
