/// <summary>One line of a list of real numbers: its position and its value.</summary>
public class HN_DoubleItem
{
	public HN_DoubleItem()
	{
	}

	public HN_DoubleItem(int index, double value)
	{
		Index = index;
		Value = value;
	}

	public int Index { get; set; }

	public double Value { get; set; }
}
