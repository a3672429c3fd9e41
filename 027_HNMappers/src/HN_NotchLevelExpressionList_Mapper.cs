using System;
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a list of notch levels, one composite per level.
	/// </summary>
	public class HN_NotchLevelExpressionList_Mapper
	{
		public HN_NotchLevelExpressionList_Mapper()
		{
		}


		public unsafe INode GetComposite(H_NotchLevelExpressionList* expr, string key)
		{
		    return new CompositeNode(key + "HN_NotchLevelExpressionList_Mapper", "Notch levels", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_NotchLevelExpression), key + "HN_NotchLevelExpressionList_Mapper", "Level"));
		}

		/// <summary>
		/// The list takes a copy of each merged level.
		/// </summary>
		public unsafe void GetObject(H_NotchLevelExpressionList* expr, ICompositeNode node)
		{
		    Module1.ListToObject((H_List*)expr, typeof(H_NotchLevelExpression), node);
		}
	}
}
