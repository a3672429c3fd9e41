using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_FoldingExpressionList
	//************************************************

	public class HN_FoldingExpressionList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_FoldingExpressionList_Mapper()
		{
		}

	}
}
