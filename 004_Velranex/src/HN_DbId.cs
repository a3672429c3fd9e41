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
}
