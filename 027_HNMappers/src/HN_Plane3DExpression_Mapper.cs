/*
 * Maps a native plane expression to one composite by treating it as a value expression. It writes
 * the expression back the same way, through HN_ValueExpression_Mapper's static methods.
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DExpression_Mapper
	{
		public HN_Plane3DExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Plane3DExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[1];
			string vald;
			vald = (key + "HN_Plane3DExpression_Mapper");
			// The cast to H_ValueExpression* reinterprets the same address; no conversion takes
			// place.
			children[0]=new HMerge.Base.CompositeNode(vald + ".IH_ValueExpression","Value base", HN_ValueExpression_Mapper.GetComposite((H_ValueExpression*)expr, vald + ".IH_ValueExpression"));
			return children;
		}

		public unsafe void GetObject(ICompositeNode node, H_Plane3DExpression* expr)
		{
			HN_ValueExpression_Mapper.GetObject((ICompositeNode)node.FindNode(".IH_ValueExpression"), (H_ValueExpression*)expr);
		}

	}
}
