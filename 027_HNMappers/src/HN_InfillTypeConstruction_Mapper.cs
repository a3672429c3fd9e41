/*
 * Holds only an empty constructor, so infill-type construction entries get no mapping here.
 */
using System.Windows.Forms;
using HMerge.Base;


namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeConstruction
	//************************************************

	public class HN_InfillTypeConstruction_Mapper
	{
		public HN_InfillTypeConstruction_Mapper()
		{
		}

	}
}
