/*
 * Writes a node tree back into a native edge-based plane definition. The edge number goes through
 * its own mapper, and the barcode comes from the node keyed "H_Bc1".
 */
using HMerge.Base;
using HN_Mappers;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionEdge_Mapper
	{
		public HN_Plane3DDefinitionEdge_Mapper()
		{
		}

		public unsafe void GetObject(H_Plane3DDefinitionEdge* expr, ICompositeNode node)
		{
			new HN_ModifyIdExpression_Mapper().GetObject((H_ModifyIdExpression*)Module1.gma(expr), (ICompositeNode)node.FindNode("edge_nr"));
			ushort edge_barcode = (ushort)node.FindNode("H_Bc1").ContainedObjectClassId;
			Module1.eou(Module1.gmb(expr), edge_barcode);
		}
	}
}
