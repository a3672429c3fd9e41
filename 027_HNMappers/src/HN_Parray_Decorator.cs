/*
 * Declares an empty class with only a parameterless constructor.
 */
using HMerge.Base;


namespace HN_Mappers
{
	public class HN_Parray_Decorator
	{
		public HN_Parray_Decorator()
		{
		}
	}
}
