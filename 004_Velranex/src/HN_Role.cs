/// <summary>The role of the user, which decides what the permission management lets them do.</summary>
public class HN_Role : HN_EditedObject
{
	public HN_Role(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.E_PT_ROLE, manager)
	{
	}
}
