/// <summary>The list operations the tree entries of an object use.</summary>
public partial class TreeNodeListBase
{
	public int Count => m_lList.Count;

	public void Add(HN_TreeNode v)
	{
		push_back(v);
	}

	public int IndexOf(HN_TreeNode v)
	{
		return m_lList.IndexOf(v);
	}

	public void RemoveAt(int i)
	{
		m_lList.RemoveAt(i);
	}
}
