using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity CaseList
	//************************************************

	public class HN_EdgeCaseList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_EdgeCaseList_Mapper()
		{
		}
	}
}
