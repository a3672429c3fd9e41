using System.Collections.Generic;
using HDialogsDataModels;

/// <summary>The program's tools for the dialogs: the hatch patterns come from the permanent data.</summary>
public class HN_GlobalToolImpl : HN_GlobalTool
{
	public override List<HN_HatchItem> CreateListOfHatches()
	{
		List<HN_HatchItem> hatches = new List<HN_HatchItem>();
		string[] descriptions = global::Module1.Hatch_Descriptions();
		string[] patterns = global::Module1.Hatch_Patterns();
		for (int i = 0; i < descriptions.Length && i < patterns.Length; i++)
		{
			hatches.Add(new HN_HatchItem(descriptions[i], patterns[i]));
		}
		return hatches;
	}
}
