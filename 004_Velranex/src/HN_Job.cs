using System.Linq;
using Velranex;

/// <summary>
/// A job: its items and phases, the customer, and the spreading and enforcement of its prices.
/// </summary>
public class HN_Job : HN_EditedObject
{
	private readonly HN_JobItemList m_JobItemList = new HN_JobItemList();
	private unsafe H_Job* m_pJob;

	public HN_Job(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.E_PT_JOB, manager)
	{
	}

	public HN_JobItemList JobItemList => m_JobItemList;

	public HN_Address CustomerAddress { get; set; }

	public string CustomerAddressName { get; set; }

	/// <summary>The job's editor, made when the job is first shown.</summary>
	public override IDlg_WU_ManagedAncestor LocalForm
	{
		get
		{
			if (m_LocalForm == null)
			{
				m_LocalForm = new Dlg_WU_Job { CurrentJob = this };
			}
			return m_LocalForm;
		}
	}

	public bool JobItemUnitPricesCalculated { get; set; }

	public bool PricesCalculated { get; set; }

	public bool Optimized { get; set; }

	/// <summary>The job's row (its totals) in the spreading and enforcement dialog while it is open.</summary>
	public Dlg_WU_SpreadEnforcementRow SpreadEnforcementDlg { get; set; }

	public void WriteEnforcementPropertyToVELRANEXObject()
	{
		WritePropertyToVELRANEXObject();
	}

	/// <summary>Once prices are enforced, the job's new total is shown for checking.</summary>
	public void CheckJobTotalPriceOnEnforcement()
	{
		if (UseSpreadingAndEnforcement())
		{
			using (Dlg_WF_SpreadCheckJobEnforcement check = new Dlg_WF_SpreadCheckJobEnforcement(m_pManager, this))
			{
				check.ShowDialog(m_pManager?.DlgMain);
			}
		}
	}

	/// <summary>The job's description, and the items its kernel job holds that the job does not list yet.</summary>
	public override unsafe void ReadPropertyFromVELRANEXObject()
	{
		base.ReadPropertyFromVELRANEXObject();
		if (GetJob() == null)
		{
			return;
		}
		foreach (string code in Module1.JobItems_Codes(Module1.H_Job_JobItems(GetJob())))
		{
			if (!Enumerable.Range(0, m_JobItemList.Count).Any(i => m_JobItemList[i].Code == code))
			{
				HN_Item item = new HN_Item(code, "", m_pManager) { JobParent = this };
				// Open as an appended item stays, for its prices.
				item.OpenVELRANEXObjectFromDB(false);
				item.ReadPropertyFromVELRANEXObject();
				m_JobItemList.Add(item);
			}
		}
	}

	public unsafe H_Job* GetJob()
	{
		if (m_pJob == null && GetHPObject() != null)
		{
			m_pJob = Module1.H_Job_Get(GetHPObject());
		}
		return m_pJob;
	}

	public bool CheckJobItemQuantityGreaterThanZero()
	{
		for (int i = 0; i < m_JobItemList.Count; i++)
		{
			if (m_JobItemList[i].Quantity > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>True when any item carries a spreading or an enforcement.</summary>
	public bool UseSpreadingAndEnforcement()
	{
		for (int i = 0; i < m_JobItemList.Count; i++)
		{
			HN_Item item = m_JobItemList[i];
			if (item.IsSpread || item.IsForced)
			{
				return true;
			}
		}
		return false;
	}

	public void ReadEnforcementPropertyFromVELRANEXObjectForAllJob()
	{
		for (int i = 0; i < m_JobItemList.Count; i++)
		{
			m_JobItemList[i].ReadPropertyFromVELRANEXObject();
		}
	}

	public void ResetSpreading()
	{
		for (int i = 0; i < m_JobItemList.Count; i++)
		{
			m_JobItemList[i].IsSpread = false;
			m_JobItemList[i].SpreadingAmount = 0;
		}
	}

	public void ResetEnforcement()
	{
		for (int i = 0; i < m_JobItemList.Count; i++)
		{
			m_JobItemList[i].IsForced = false;
			m_JobItemList[i].EnforcementAmount = 0;
		}
	}

	public void ResetAllSpreadingEnforcement()
	{
		ResetSpreading();
		ResetEnforcement();
	}

	public void WriteEnforcementPropertyToVELRANEXObjectForAll()
	{
		for (int i = 0; i < m_JobItemList.Count; i++)
		{
			m_JobItemList[i].WriteEnforcementPropertyToVELRANEXObject();
		}
	}
}
