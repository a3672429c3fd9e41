/// <summary>A phase of a job, holding job items.</summary>
public class HN_Phase : HN_EditedObject
{
	public HN_Phase(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.E_PT_JOBPHASE, manager)
	{
	}

	public int PhaseNumber { get; set; }

	public string PhaseIdText { get; set; } = "";

	/// <summary>Whether the phase's unit price is enforced, and to what.</summary>
	public bool IsForced { get; set; }

	public int EnforcementAmount { get; set; }

	/// <summary>The phase's row in the spreading and enforcement dialog while it is open.</summary>
	public Velranex.Dlg_WU_SpreadEnforcementRow SpreadEnforcementDlg { get; set; }

	public void WriteEnforcementPropertyToVELRANEXObject()
	{
		WritePropertyToVELRANEXObject();
	}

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
