/// <summary>Identity of a kernel object: its type and code.</summary>
public class HN_DbId
{
	public HN_DbId(VELRANEX_pt_type type, string code)
	{
		Type = type;
		Code = code ?? "";
	}

	public VELRANEX_pt_type Type { get; }

	public string Code { get; }

	private unsafe H_DbId* m_pDbId;

	/// <summary>The kernel's id of the object.</summary>
	public unsafe H_DbId* GetDbId()
	{
		if (m_pDbId == null)
		{
			m_pDbId = Module1.DbId_Get((int)Type, Code);
		}
		return m_pDbId;
	}
}
