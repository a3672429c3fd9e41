/*
 * Writes an edited node tree back into an H_NoddTypeStraightLine31Expression. The first child goes
 * through HN_Int32Expression_Mapper, and the second and third children supply class ids.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypeStraightLine31Expression_Mapper
	{


		public HN_NodeTypeStraightLine31Expression_Mapper()
		{
		}
		

		

		
		public unsafe void GetObject(H_NoddTypeStraightLine31Expression* expr, ICompositeNode node)
		{
			
			HN_Int32Expression_Mapper int32Mapper = new HN_Int32Expression_Mapper();
			int32Mapper.GetObject((ICompositeNode)node.Children[0], Module1.fzg(expr));
			
			// Children 1 and 2 are read by position, and each id is narrowed to ushort.
			Module1.eou(Module1.fzh(expr), (ushort)node.Children[1].ContainedObjectClassId);
			Module1.eou(Module1.fzi(expr), (ushort)node.Children[2].ContainedObjectClassId);
		}
	}
}
