// HN_PartEnd0SpliceExpression_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps an H_PartEnd0SpliceExpression through the H_PartEnd0Expression mapper, handling only
	/// the offset.
	/// </summary>
	public class HN_PartEnd0SpliceExpression_Mapper
	{
		public HN_PartEnd0SpliceExpression_Mapper()
		{
		}
		public unsafe INode[] GetComposite(H_PartEnd0SpliceExpression* expr, string key)
		{
			INode[] nodes;
			HN_PartEnd0Expression_Mapper hn_PartEnd0Expression_Mapper;
			hn_PartEnd0Expression_Mapper = new HN_PartEnd0Expression_Mapper();
			// The cast reinterprets the address unchecked. The prefix adds this mapper's name and
			// "base" before the base mapper appends its own name and "offset".
			nodes = hn_PartEnd0Expression_Mapper.GetComposite((H_PartEnd0Expression*)expr, key + typeof(HN_PartEnd0SpliceExpression_Mapper).Name + "base");
			return nodes;
		}

		public unsafe void GetObject(H_PartEnd0SpliceExpression* expr, ICompositeNode node)
		{
			HN_PartEnd0Expression_Mapper hn_PartEnd0Expression_Mapper;
			hn_PartEnd0Expression_Mapper = new HN_PartEnd0Expression_Mapper();
			// The node is passed on unchanged, so the base mapper finds "offset" directly under
			// it.
			hn_PartEnd0Expression_Mapper.GetObject((H_PartEnd0Expression*)expr, node);
		}
	}
}
