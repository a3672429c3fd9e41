/*
 * Maps a native plane-definition expression to one composite wrapping its plane expression, and
 * writes it back. GetObject looks that composite up by the mapper's name, which is the same text
 * GetComposite appends to the caller's key.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionExpression_Mapper
	{
		public HN_Plane3DDefinitionExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Plane3DDefinitionExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[1];
			HN_Plane3DExpression_Mapper mapper = new HN_Plane3DExpression_Mapper();
			children[0] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionExpression_Mapper", "Expression", mapper.GetComposite(Module1.gmg(expr), key + "HN_Plane3DDefinitionExpression_Mapper"));
			return children;
		}

		public unsafe void GetObject(H_Plane3DDefinitionExpression* expr, ICompositeNode node)
		{
			new HN_Plane3DExpression_Mapper().GetObject((ICompositeNode)node.FindNode("HN_Plane3DDefinitionExpression_Mapper"), Module1.gmg(expr));
		}

	}
}
