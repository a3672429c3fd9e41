// HN_PartEnd0InfExpression_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps an H_PartEnd0InfExpression by treating it as an H_PartEnd0Expression and delegating
	/// both directions to that base mapper.
	/// </summary>
	public class HN_PartEnd0InfExpression_Mapper
	{
		public HN_PartEnd0InfExpression_Mapper()
		{
		}
		public unsafe INode[] GetComposite(H_PartEnd0InfExpression* expr, string key)
		{
			INode[] nodes;
			HN_PartEnd0Expression_Mapper hn_PartEnd0Expression_Mapper;
			hn_PartEnd0Expression_Mapper = new HN_PartEnd0Expression_Mapper();
			// The pointer cast reinterprets the same address with no check. With key "k" the
			// offset key becomes
			// "kHN_PartEnd0InfExpression_MapperbaseHN_PartEnd0Expression_Mapperoffset".
			nodes = hn_PartEnd0Expression_Mapper.GetComposite((H_PartEnd0Expression*)expr, key + typeof(HN_PartEnd0InfExpression_Mapper).Name + "base");
			return nodes;
		}
		public unsafe void GetObject(H_PartEnd0InfExpression* expr, ICompositeNode node)
		{
			HN_PartEnd0Expression_Mapper hn_PartEnd0Expression_Mapper;
			hn_PartEnd0Expression_Mapper = new HN_PartEnd0Expression_Mapper();
			hn_PartEnd0Expression_Mapper.GetObject((H_PartEnd0Expression*)expr, node);
		}
	}
}
