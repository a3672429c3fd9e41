/*
 * Declares an empty mapper class with only a parameterless constructor.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionInfill_Mapper
	{
		public HN_Plane3DDefinitionInfill_Mapper()
		{
		}

	}
}
