/*
 * Maps an H_NodeTypePlane32Expression to a rotation value and three nested plane expressions, and
 * back. GetComposite builds a Rotation node through HN_DblExpression_Mapper, plus one wrapper node
 * each for plane1, plane2 and alternative, whose single child comes from
 * HN_NodeTypePlane3Expression_Mapper. GetObject first passes the ObjectPointer of each wrapper's
 * child to Module1, then lets the plane mapper update the nested planes from those same children.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane32Expression_Mapper
	{


		public HN_NodeTypePlane32Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePlane32Expression* expr, string key)
		{

			INode[] Snodes = new INode[4];
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			
			HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
			
			Snodes[0] = new CompositeNode(key + "HN_NodeTypePlane32Expression_Mapper" + ".Rotation", "Rotation"
			, dblMapper.GetComposite(Module1.fyt(expr), key + "HN_NodeTypePlane32Expression_Mapper" + ".Rotation"));

			INode[] plane1;
			
			
			plane1 = new INode[1] ;
			// Each plane is wrapped in a one-element array, so the nested plane's node sits one
			// level below a labelled group node. GetObject relies on this by reading Children[0]
			// of each group.
			plane1[0] = planeMapper.GetComposite(Module1.fyr(expr), key + "HN_NodeTypePlane32Expression_Mapper" + ".plane1");
			
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePlane32Expression_Mapper" + ".plane1", "Plane 1"
			, plane1);

			INode[] plane2;
			
			
			plane2 = new INode[1] ;
			plane2[0] = planeMapper.GetComposite(Module1.fys(expr), key + "HN_NodeTypePlane32Expression_Mapper" + ".plane2");
			
			Snodes[2] = new CompositeNode(key + "HN_NodeTypePlane32Expression_Mapper" + ".plane2", "Plane 2"
			, plane2);

			INode[] alternative;
			
			
			alternative = new INode[1] ;
			alternative[0] = planeMapper.GetComposite(Module1.fyu(expr), key + "HN_NodeTypePlane32Expression_Mapper" + ".alternative");
			
			Snodes[3] = new CompositeNode(key + "HN_NodeTypePlane32Expression_Mapper" + ".alternative", "Alternative"
			, alternative);

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePlane32Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
			dblMapper.GetObject((ICompositeNode)node.FindNode("Rotation"), Module1.fyt(expr));
			// Groups are found by name, so the strings ".alternative", ".plane1" and ".plane2"
			// must keep matching the key suffixes used in GetComposite.
			var _alternative = (ICompositeNode)node.FindNode(".alternative");
			// The ObjectPointer is reinterpreted as an H_NodeTypePlane3Expression pointer, so each
			// group's first child must carry an object of that type.
			var alternative = _alternative.Children[0].ObjectPointer;
			
			Module1.geo(expr, Module1.foh((H_NodeTypePlane3Expression*)alternative.ToPointer()));
			var _plane1 = (ICompositeNode)node.FindNode(".plane1");
			var plane1 = _plane1.Children[0].ObjectPointer;
			
			Module1.lanrorix(expr, Module1.foh((H_NodeTypePlane3Expression*)plane1.ToPointer()));
			var _plane2 = (ICompositeNode)node.FindNode(".plane2");
			var plane2 = _plane2.Children[0].ObjectPointer;
			
			Module1.gen(expr, Module1.foh((H_NodeTypePlane3Expression*)plane2.ToPointer()));
			// The nested mappers run only after all three pointers have been handed to Module1, so
			// the values they receive are read after those calls.
			planeMapper.GetObject(*Module1.fyp(expr), (ICompositeNode)_plane1.Children[0]);

			planeMapper.GetObject(*Module1.fyq(expr), (ICompositeNode)_plane2.Children[0]);
			planeMapper.GetObject(Module1.fyu(expr), (ICompositeNode)_alternative.Children[0]);
		}
	}
}
