/*
 * Writes values from an edited node tree back into an H_NodeTypePlane31Expression. The first child
 * must be an integer composite, and the other children must be findable by the names From, To,
 * Offset and Invert.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane31Expression_Mapper
	{


		public HN_NodeTypePlane31Expression_Mapper()
		{
		}
		
		

		
		public unsafe void GetObject(H_NodeTypePlane31Expression* expr, ICompositeNode node)
		{
			
			HN_Int32Expression_Mapper int32Mapper = new HN_Int32Expression_Mapper();
			int32Mapper.GetObject((ICompositeNode)node.Children[0], Module1.fyk(expr));
			
			// Only the integer child is taken by position and the rest are looked up by name.
			// From, To and Invert contribute only their ContainedObjectClassId, narrowed by
			// explicit cast to ushort or byte.
			Module1.eou(Module1.fyl(expr), (ushort)node.FindNode("From").ContainedObjectClassId);
			Module1.eou(Module1.fym(expr), (ushort)node.FindNode("To").ContainedObjectClassId);
			HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
			dblMapper.GetObject((ICompositeNode)node.FindNode("Offset"), Module1.fyn(expr));
			
			Module1.ech(Module1.fyo(expr), (byte)node.FindNode("Invert").ContainedObjectClassId);
		}
	}
}
