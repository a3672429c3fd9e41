// HN_PartEnd0Expression_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps the base of the part ends of type 0: its offset.
	/// </summary>
	public class HN_PartEnd0Expression_Mapper
	{
		public HN_PartEnd0Expression_Mapper()
		{
		}

		/// <summary>
		/// The base that the part ends of type 0 share: the offset of the part end.
		/// </summary>
		public unsafe INode[] GetComposite(H_PartEnd0Expression* expr, string key)
		{
		    key += typeof(HN_PartEnd0Expression_Mapper).Name;
		    INode[] nodes = new INode[1];
		    nodes[0] = new CompositeNode(key + "offset", "Offset", new HN_DblExpression_Mapper().GetComposite(expr->Offset(), key + "offset"));
		    return nodes;
		}

		public unsafe void GetObject(H_PartEnd0Expression* expr, ICompositeNode node)
		{
		    new HN_DblExpression_Mapper().GetObject((ICompositeNode)node.FindNode("offset"), expr->Offset());
		}
	}
}
