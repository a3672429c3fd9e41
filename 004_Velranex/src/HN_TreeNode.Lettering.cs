using System.Windows.Forms;

/// <summary>
/// The entries of a job's lettering tree: their class, the kernel object they show and the
/// merging of a lettering level into its parent.
/// </summary>
public partial class HN_TreeNode
{
	/// <summary>The entry selected in the main tree.</summary>
	public static HN_TreeNode cli_ptr_node_sel => Velranex.Dlg_WF_Main.Manager?.TreeViewGroup?.SelectedNode as HN_TreeNode;

	/// <summary>The class of the entry in the lettering tree.</summary>
	public VELRANEX_pt_type NodeClass => TypeObject;

	/// <summary>The kernel object of the entry's object; null when it has none.</summary>
	public unsafe void* NodeObject => ItemData == null ? null : ItemData.GetHPObject();

	public string NodeText
	{
		get { return Text; }
		set { Text = value; }
	}

	/// <summary>Nonzero when the parent takes this entry's text when the level is merged.</summary>
	public int CopyAmadeusHelper { get; set; }

	/// <summary>Renumbers the entries below after a lettering level changed.</summary>
	public void ApplyNumberGenerationBySubref()
	{
		foreach (TreeNode child in Nodes)
		{
			if (child is HN_TreeNode entry && entry.ItemData != null)
			{
				entry.Text = entry.ItemData.NodeText();
			}
		}
	}

	/// <summary>Takes the level out: its entries move up into this entry in its place.</summary>
	public void RemoveSub(TreeNode sub)
	{
		int index = Nodes.IndexOf(sub);
		if (index < 0)
		{
			return;
		}
		while (sub.Nodes.Count > 0)
		{
			TreeNode child = sub.Nodes[sub.Nodes.Count - 1];
			child.Remove();
			Nodes.Insert(index + 1, child);
		}
		if (sub is HN_TreeNode entry)
		{
			entry.Remove();
			entry.Dispose();
		}
		else
		{
			sub.Remove();
		}
	}

	/// <summary>Removes every entry of the class from the collection and from below its entries.</summary>
	public static void RemoveNodes(TreeNodeCollection nodes, VELRANEX_pt_type nodeClass)
	{
		for (int i = nodes.Count - 1; i >= 0; i--)
		{
			HN_TreeNode entry = (HN_TreeNode)nodes[i];
			if (entry.NodeClass == nodeClass)
			{
				entry.Remove();
				entry.Dispose();
			}
			else
			{
				RemoveNodes(entry.Nodes, nodeClass);
			}
		}
	}
}
