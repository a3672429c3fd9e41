/*
 * Declares a mapper class that has only an empty constructor and no mapping methods.
 */
namespace HN_Mappers
{
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;

	public unsafe class HN_ConstructionDefinitionVeList_Mapper
	{
		public HN_ConstructionDefinitionVeList_Mapper()
		{
		}
	}
}
