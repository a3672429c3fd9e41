/*
 * Declares an empty mapper class with only a parameterless constructor.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Var_ADD_COSTS_EXPR_Mapper
	{
		public HN_Var_ADD_COSTS_EXPR_Mapper()
		{
		}


	}
}
