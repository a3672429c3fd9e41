using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeCommandList
	//************************************************

	public class HN_InfillTypeCommandList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_InfillTypeCommandList_Mapper()
		{
		}
	}
}
