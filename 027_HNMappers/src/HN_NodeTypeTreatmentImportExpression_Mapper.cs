/*
 * Maps a native import-treatment expression to a single leaf holding its treatment id. GetObject
 * writes the id back from the node it finds with the key "id".
 */
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_NodeTypeTreatmentImportExpression_Mapper
	{
		public HN_NodeTypeTreatmentImportExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_NodeTypeTreatmentImportExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[1];
			int c = Module1.fzv(expr);
			// The id from Module1.fzv is passed twice: once as a leaf argument and once as its
			// decimal display text.
			children[0] = new HMerge.Base.LeafNode(key + "HN_NodeTypeTreatmentImportExpression_Mapper" + "id", "Treatment id",Module1.fzv(expr),c.ToString());
			return children;
		}

		public unsafe void GetObject(H_NodeTypeTreatmentImportExpression* expr, ICompositeNode node)
		{
			var id = node.FindNode("id").ContainedObjectClassId;
			Module1.fzw(expr, id);
		}

	}
}
