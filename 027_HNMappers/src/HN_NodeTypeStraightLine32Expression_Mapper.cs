/*
 * Maps an H_NoddTypeStraightLine32Expression, made of two plane expressions, to groups labelled
 * Plane 1 and Plane 2, and back. GetComposite fills each group with one child from
 * HN_NodeTypePlane3Expression_Mapper. GetObject reads the groups by position, passes each first
 * child's ObjectPointer to Module1, and then updates both planes from those children.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypeStraightLine32Expression_Mapper
	{


		public HN_NodeTypeStraightLine32Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NoddTypeStraightLine32Expression* expr, string key)
		{

			INode[] Snodes = new INode[2];
			
			INode[] ebene1;
			
			
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			
			ebene1 = new INode[1] ;
			// The key suffixes are "ebene1" and "ebene2", so with key "A" the first group key is
			// "AHN_NodeTypeStraightLine32Expression_Mapperebene1".
			ebene1[0] = planeMapper.GetComposite(*Module1.fzj(expr), key + "HN_NodeTypeStraightLine32Expression_Mapper" + "ebene1");
			
			Snodes[0] = new CompositeNode(key + "HN_NodeTypeStraightLine32Expression_Mapper" + "ebene1", "Plane 1"
			, ebene1);

			INode[] ebene2;
			
			
			
			ebene2 = new INode[1] ;
			ebene2[0] = planeMapper.GetComposite(*Module1.fzk(expr), key + "HN_NodeTypeStraightLine32Expression_Mapper" + "ebene2");
			
			Snodes[1] = new CompositeNode(key + "HN_NodeTypeStraightLine32Expression_Mapper" + "ebene2", "Plane 2"
			, ebene2);

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NoddTypeStraightLine32Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			
			// Children[0] and Children[1] must be the two plane groups in GetComposite's order,
			// each with a plane expression pointer in its first child.
			var ebene1 = ((ICompositeNode)node.Children[0]).Children[0].ObjectPointer;
			
			Module1.gcf(expr, Module1.foh((H_NodeTypePlane3Expression*)ebene1.ToPointer()));
			var ebene2 = ((ICompositeNode)node.Children[1]).Children[0].ObjectPointer;
			
			Module1.gcg(expr, Module1.foh((H_NodeTypePlane3Expression*)ebene2.ToPointer()));
			// Both planes are updated only after gcf and gcg have received the pointers from the
			// tree.
			planeMapper.GetObject(*Module1.fzj(expr), (ICompositeNode)((ICompositeNode)node.Children[0]).Children[0]);

			planeMapper.GetObject(*Module1.fzk(expr), (ICompositeNode)((ICompositeNode)node.Children[1]).Children[0]);
		}
	}
}
