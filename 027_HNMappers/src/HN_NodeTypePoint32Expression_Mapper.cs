using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePoint32Expression_Mapper
	{


		public HN_NodeTypePoint32Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePoint32Expression* expr, string key)
		{

			INode[] Snodes = new INode[2];
			
			INode[] ggg;
			
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			
			ggg = new INode[1] ;
			ggg[0] = lineMapper.GetComposite(*Module1.fzd(expr), key + "HN_NodeTypePoint32Expression_Mapper" + "ggg");
			
			Snodes[0] = new CompositeNode(key + "HN_NodeTypePoint32Expression_Mapper" + "ggg", "Line 1"
			, ggg);

			INode[] line6;
			
			
			
			line6 = new INode[1] ;
			line6[0] = lineMapper.GetComposite(*Module1.fze(expr), key + "HN_NodeTypePoint32Expression_Mapper" + "line6");
			
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePoint32Expression_Mapper" + "line6", "Line 2"
			, line6);

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePoint32Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			
			// Both pointer casts assume that each group's first child holds an
			// H_NodeTypeStraightLine3Expression.
			var ggg = ((ICompositeNode)node.Children[0]).Children[0].ObjectPointer;
			
			Module1.ggg(expr, Module1.fsv((H_NodeTypeStraightLine3Expression*)ggg.ToPointer()));
			var line6 = ((ICompositeNode)node.Children[1]).Children[0].ObjectPointer;
			
			Module1.ggh(expr, Module1.fsv((H_NodeTypeStraightLine3Expression*)line6.ToPointer()));
			lineMapper.GetObject(*Module1.fzd(expr), (ICompositeNode)((ICompositeNode)node.Children[0]).Children[0]);

			lineMapper.GetObject(*Module1.fze(expr), (ICompositeNode)((ICompositeNode)node.Children[1]).Children[0]);
		}
	}
}
