/// <summary>The jobs the main window lists.</summary>
public class HN_JobList : HN_List
{
	public HN_JobList(HN_Manager manager)
		: base(VELRANEX_pt_type.E_PT_JOB, manager)
	{
	}

	public new HN_Job this[int index] => (HN_Job)fList[index];
}
