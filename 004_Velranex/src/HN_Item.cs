/// <summary>
/// An item of a job (a position): its numbers, quantity, the phase it belongs to and the spreading
/// and enforcement of its price.
/// </summary>
public class HN_Item : HN_EditedObject
{
	private bool m_bSelected;

	public HN_Item(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.E_PT_JOBITEM, manager)
	{
	}

	public HN_Job JobParent { get; set; }

	public HN_Phase Phase { get; set; }

	public string ItemNumber { get; set; } = "";

	public string JobNumber { get; set; } = "";

	public double Quantity { get; set; }

	public string ItemNumberText { get; set; } = "";

	public string JobNumberText { get; set; } = "";

	public string ItemQuantityText { get; set; } = "";

	public bool PasteOnGoing { get; set; }

	public bool IsSpread { get; set; }

	public bool IsForced { get; set; }

	public int SpreadingAmount { get; set; }

	public int EnforcementAmount { get; set; }

	public bool IsSelected => m_bSelected;

	/// <summary>The item's row in the spreading and enforcement dialog while it is open.</summary>
	public Velranex.Dlg_WU_SpreadEnforcementRow SpreadEnforcementDlg { get; set; }

	/// <summary>Marks the item as chosen for the job's outputs (its check box in the tree).</summary>
	public void Select(bool select)
	{
		m_bSelected = select;
	}

	public int JobItemIconIndex()
	{
		return GetImageIndexWithLockCheck();
	}

	/// <summary>Reads the prices shown in the tree.</summary>
	public void GetPricingDisplayData()
	{
		ReadPropertyFromVELRANEXObject();
	}

	/// <summary>The item's numbers and quantity as the kernel's item holds them.</summary>
	public override unsafe void ReadPropertyFromVELRANEXObject()
	{
		base.ReadPropertyFromVELRANEXObject();
		if (GetHPObject() != null)
		{
			ItemNumber = Module1.VelranexObject_GetValue(GetHPObject(), "ItemNumber") as string ?? ItemNumber;
			JobNumber = Module1.VelranexObject_GetValue(GetHPObject(), "JobNumber") as string ?? JobNumber;
			Quantity = Module1.Pricing_Value(GetHPObject(), "Quantity");
		}
	}

	public override unsafe void WritePropertyToVELRANEXObject()
	{
		base.WritePropertyToVELRANEXObject();
		if (GetHPObject() != null)
		{
			Module1.VelranexObject_SetValue(GetHPObject(), "ItemNumber", ItemNumber);
			Module1.VelranexObject_SetValue(GetHPObject(), "JobNumber", JobNumber);
		}
	}

	public void WriteEnforcementPropertyToVELRANEXObject()
	{
		WritePropertyToVELRANEXObject();
	}

	/// <summary>Replaces the item's construction with one chosen in the given mode.</summary>
	public unsafe void ReplaceJobItem(E_OBJECT_CREATION_MODE mode)
	{
		if (OpenVELRANEXObjectFromDB(true) == E_DB_ACCESS.DB_READ_WRITE)
		{
			Module1.JobItem_Replace(GetHPObject(), (int)mode);
			ReadPropertyFromVELRANEXObject();
		}
	}

	public override string NodeText()
	{
		return m_pManager != null && m_pManager.JobItemDescriptionFirst ? Description + " " + ItemNumber : ItemNumber + " " + Description;
	}
}
