// HN_PartEnd0Expression_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Holds no members at all.
	/// </summary>
	public class HN_PartEnd0Expression_Mapper
	{
		public HN_PartEnd0Expression_Mapper()
		{
		}
	}
}
