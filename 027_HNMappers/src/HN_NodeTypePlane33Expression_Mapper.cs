using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane33Expression_Mapper
	{


		public HN_NodeTypePlane33Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePlane33Expression* expr, string key)
		{

			INode[] Snodes = new INode[2];
			
			INode[] line1;
			
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			
			line1 = new INode[1] ;
			// The suffix here has no dot, so with key "A" the group key is
			// "AHN_NodeTypePlane33Expression_Mapperline1".
			line1[0] = lineMapper.GetComposite(*Module1.fyv(expr), key + "HN_NodeTypePlane33Expression_Mapper" + "line1");
			
			Snodes[0] = new CompositeNode(key + "HN_NodeTypePlane33Expression_Mapper" + "line1", "Line 1"
			, line1);

			INode[] line2;
			
			
			
			line2 = new INode[1] ;
			line2[0] = lineMapper.GetComposite(*Module1.fyw(expr), key + "HN_NodeTypePlane33Expression_Mapper" + "line2");
			
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePlane33Expression_Mapper" + "line2", "Line 2"
			, line2);

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePlane33Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			// The cast is to the concrete CompositeNode class, so a tree built from another
			// ICompositeNode implementation fails here with an InvalidCastException.
			var _line1 = (CompositeNode)node.FindNode("line1");
			var line1 = _line1.Children[0].ObjectPointer;
			
			Module1.gek(expr, Module1.fsv((H_NodeTypeStraightLine3Expression*)line1.ToPointer()));
			var _line2 = (CompositeNode)node.FindNode("line2");
			var line2 = _line2.Children[0].ObjectPointer;
			
			Module1.gel(expr, Module1.fsv((H_NodeTypeStraightLine3Expression*)line2.ToPointer()));
			// Both lines are updated only after gek and gel have received the pointers from the
			// tree.
			lineMapper.GetObject(*Module1.fyv(expr), (ICompositeNode)_line1.Children[0]);

			lineMapper.GetObject(*Module1.fyw(expr), (ICompositeNode)_line2.Children[0]);
		}
	}
}
