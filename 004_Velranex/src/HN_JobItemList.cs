using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The items of a job in tree order. The order is read back from the tree after the job's
/// structure changed.
/// </summary>
public class HN_JobItemList
{
	private readonly List<HN_Item> m_Items = new List<HN_Item>();

	public bool Expanded { get; set; }

	public int Count => m_Items.Count;

	public HN_Item this[int index] => m_Items[index];

	public void Add(HN_Item item)
	{
		if (!m_Items.Contains(item))
		{
			m_Items.Add(item);
		}
	}

	/// <summary>The number the next item gets: one more than the highest item number.</summary>
	public int GetMaxJobItemNumber()
	{
		int max = 0;
		foreach (HN_Item item in m_Items)
		{
			if (int.TryParse(item.ItemNumber, out int number) && number > max)
			{
				max = number;
			}
		}
		return max + 1;
	}

	/// <summary>Rebuilds the list from the job items found in the tree, in tree order.</summary>
	public void RefreshJobItemListStructure(TreeNodeCollection nodes)
	{
		m_Items.Clear();
		Collect(nodes);
	}

	private void Collect(TreeNodeCollection nodes)
	{
		foreach (TreeNode node in nodes)
		{
			if (node is HN_TreeNode treeNode && treeNode.ItemData is HN_Item item)
			{
				m_Items.Add(item);
			}
			Collect(node.Nodes);
		}
	}
}
