/// <summary>Keeps the piece article being edited in the integrated piece article editor.</summary>
public class HN_IPA_Manager
{
	public HN_IPA_Manager(HN_Manager manager)
	{
		Manager = manager;
	}

	public HN_Manager Manager { get; }
}
