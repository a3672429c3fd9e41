/*
 * Holds only an empty constructor, so no mapping between an edge-to-node variable and nodes
 * happens here.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeToNodeVariable
	//************************************************

	public class HN_EdgeToNodeVariable_Mapper
	{
		public HN_EdgeToNodeVariable_Mapper()
		{
		}

	}
}
