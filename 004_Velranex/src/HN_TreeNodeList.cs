/*
 * A concrete tree node list. All storage and indexing come from TreeNodeListBase.
 */
using System.Reflection;

[DefaultMember("Item")]
public class HN_TreeNodeList : TreeNodeListBase
{
	public HN_TreeNodeList()
	{
	}
}
