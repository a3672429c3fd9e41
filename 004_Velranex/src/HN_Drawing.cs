/// <summary>A drawing of the permanent data; title blocks and their frames are drawings too.</summary>
public class HN_Drawing : HN_EditedObject
{
	public HN_Drawing(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.NONE, manager)
	{
	}

	/// <summary>
	/// Tells the drawing which title block classification it belongs to, so that its grid offers
	/// the title blocks of that classification.
	/// </summary>
	public unsafe void EnableDisableTitleBlocksOnGrid(string classificationId, bool showMessage)
	{
		global::Module1.Drawing_EnableTitleBlocks(GetHPObject(), classificationId, showMessage);
	}
}
