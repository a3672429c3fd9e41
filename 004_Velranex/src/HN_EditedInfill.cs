/// <summary>
/// An infill of a construction as the opening-width table lists it: its number, its opening
/// widths and its handle and opening heights.
/// </summary>
public class HN_EditedInfill : HN_EditedObject
{
	public int Number { get; set; }

	public double TotalOpeningWidth { get; set; }

	public double MainSashOpeningWidth { get; set; }

	public double HandleHeight { get; set; }

	public double OpeningHeight { get; set; }
}
