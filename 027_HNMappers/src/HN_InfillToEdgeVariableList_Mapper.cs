using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillToEdgeVariableList
	//************************************************

	public class HN_InfillToEdgeVariableList_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_InfillToEdgeVariableList_Mapper()
		{
		}

	}
}
