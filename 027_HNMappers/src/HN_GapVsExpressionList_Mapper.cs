using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a list of gap suggestions, one composite per suggestion.
	/// </summary>
	public class HN_GapVsExpressionList_Mapper
	{
		public HN_GapVsExpressionList_Mapper()
		{
		}


		public unsafe INode[] GetComposite(H_GapVsExpressionList* expr, string key)
		{
		    return Module1.ListToNodes((H_List*)expr, typeof(H_GapVsExpression), key + "HN_GapVsExpressionList_Mapper", "Suggestion");
		}

		/// <summary>
		/// The list takes a copy of each merged suggestion.
		/// </summary>
		public unsafe void GetObject(H_GapVsExpressionList* expr, ICompositeNode node)
		{
		    Module1.ListToObject((H_List*)expr, typeof(H_GapVsExpression), node);
		}
	}
}
