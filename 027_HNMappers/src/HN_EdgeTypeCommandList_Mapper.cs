using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeCommandList
	//************************************************

	public class HN_EdgeTypeCommandList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_EdgeTypeCommandList_Mapper()
		{
		}
	}
}
