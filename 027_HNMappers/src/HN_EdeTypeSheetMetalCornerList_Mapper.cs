using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdeTypeSheetMetalCornerList
	//************************************************

	public class HN_EdeTypeSheetMetalCornerList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_EdeTypeSheetMetalCornerList_Mapper()
		{
		}

	}
}
