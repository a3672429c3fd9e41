using System.Data;

/// <summary>
/// The attributes the open session carries (for example the photo folders of the current file),
/// one row per value: AttributeName, AttributeValue and AttrIDAttribute.
/// </summary>
public class MetaSession
{
	private static MetaSession s_Instance;

	private MetaSession()
	{
	}

	public static MetaSession Instance => s_Instance ?? (s_Instance = new MetaSession());

	/// <summary>The rows of the attribute, read from the kernel.</summary>
	public DataTable GetAttributeList(string attributeName)
	{
		DataTable table = new DataTable(attributeName);
		table.Columns.Add("AttributeName", typeof(string));
		table.Columns.Add("AttributeValue", typeof(string));
		table.Columns.Add("AttrIDAttribute", typeof(int));
		int count = global::Module1.MetaSession_AttributeCount(attributeName);
		for (int i = 0; i < count; i++)
		{
			table.Rows.Add(attributeName, global::Module1.MetaSession_AttributeValue(attributeName, i), global::Module1.MetaSession_AttributeID(attributeName, i));
		}
		return table;
	}
}
