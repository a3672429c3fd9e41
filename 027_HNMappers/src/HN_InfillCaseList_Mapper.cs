using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillCaseList
	//************************************************

	public class HN_InfillCaseList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_InfillCaseList_Mapper()
		{
		}

	}
}
