/// <summary>A phase of a job, holding job items.</summary>
public class HN_Phase : HN_EditedObject
{
	public HN_Phase(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.E_PT_JOBPHASE, manager)
	{
	}

	public int PhaseNumber { get; set; }

	public string PhaseIdText { get; set; } = "";

	/// <summary>Reads the phase total shown in the tree.</summary>
	public unsafe void GetPricingDisplayData()
	{
		ReadPropertyFromVELRANEXObject();
	}

	public override string NodeText()
	{
		return PhaseIdText + " " + PhaseNumber + " " + Description;
	}
}
