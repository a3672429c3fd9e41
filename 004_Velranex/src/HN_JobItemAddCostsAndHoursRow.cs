/// <summary>A row of the additional costs and hours of a job item.</summary>
public class HN_JobItemAddCostsAndHoursRow
{
	/// <summary>When set, reading a value of the row refreshes it from the job item first.</summary>
	public bool UpdateOnGet { get; set; } = true;
}
