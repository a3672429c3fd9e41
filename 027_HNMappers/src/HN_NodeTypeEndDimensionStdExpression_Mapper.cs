// HN_NodeTypeEndDimensionStdExpression_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Passes three plane values back into an H_NodeTypeEndDimensionStdExpression record.
	/// </summary>
	public class HN_NodeTypeEndDimensionStdExpression_Mapper
	{
		public HN_NodeTypeEndDimensionStdExpression_Mapper()
		{
		}
		public unsafe void GetObject(H_NodeTypeEndDimensionStdExpression* expr, ICompositeNode node)
		{
			// Each value is the ContainedObjectClassId of the node with the matching suffix, cast
			// to ushort.
			H.eou(H.fyb(expr), (ushort)node.FindNode("plane_crosswise").ContainedObjectClassId);
			H.eou(H.fyc(expr), (ushort)node.FindNode("plane1").ContainedObjectClassId);
			H.eou(H.fyd(expr), (ushort)node.FindNode("plane2").ContainedObjectClassId);
		}
	}
}
