using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeToNodeVariableList
	//************************************************

	public class HN_EdgeToNodeVariableList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_EdgeToNodeVariableList_Mapper()
		{
		}

	}
}
