// HN_NodeTypeEndDimensionExpression_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Holds no mapping members at all.
	/// </summary>
	public class HN_NodeTypeEndDimensionExpression_Mapper
	{
		public HN_NodeTypeEndDimensionExpression_Mapper()
		{
		}
	}
}
