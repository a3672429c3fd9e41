/*
 * Declares an empty mapper class with only a parameterless constructor.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_NodeTypeTreatment8Expression_Mapper
	{
		public HN_NodeTypeTreatment8Expression_Mapper()
		{
		}

	}
}
