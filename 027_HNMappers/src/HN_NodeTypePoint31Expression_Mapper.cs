/*
 * Maps an H_NodeTypePoint31Expression, made of a plane and a straight line, to two group nodes and
 * back. GetComposite puts the plane's nodes under a Plane group and the line's nodes under a Line
 * group. GetObject reads both groups by position, passes each first child's ObjectPointer to
 * Module1, then runs the line mapper before the plane mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePoint31Expression_Mapper
	{


		public HN_NodeTypePoint31Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePoint31Expression* expr, string key)
		{

			INode[] Snodes = new INode[2];
			
			INode[] plane_0;
			
			
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			
			plane_0 = new INode[1] ;
			plane_0[0] = planeMapper.GetComposite(*Module1.fzb(expr), key + "HN_NodeTypePoint31Expression_Mapper" + "plane0");
			
			Snodes[0] = new CompositeNode(key + "HN_NodeTypePoint31Expression_Mapper" + "plane0", "Plane"
			, plane_0);

			INode[] line_1;
			
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			
			line_1 = new INode[1] ;
			line_1[0] = lineMapper.GetComposite(*Module1.fzc(expr), key + "HN_NodeTypePoint31Expression_Mapper" + "line_1");
			
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePoint31Expression_Mapper" + "line_1", "Line"
			, line_1);

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePoint31Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			
			// Children[0] must be the Plane group and Children[1] the Line group, matching the
			// order in which GetComposite fills Snodes. The pointer casts assume each group's
			// first child carries an object of the matching type.
			var plane_0 = ((ICompositeNode)node.Children[0]).Children[0].ObjectPointer;
			
			Module1.gfs(expr, Module1.foh((H_NodeTypePlane3Expression*)plane_0.ToPointer()));
			var line_1 = ((ICompositeNode)node.Children[1]).Children[0].ObjectPointer;
			
			Module1.gft(expr, Module1.fsv((H_NodeTypeStraightLine3Expression*)line_1.ToPointer()));
			// The line is updated before the plane here, the reverse of the order in which
			// GetComposite builds them.
			lineMapper.GetObject(*Module1.fzc(expr), (ICompositeNode)((ICompositeNode)node.Children[1]).Children[0]);

			planeMapper.GetObject(*Module1.fzb(expr), (ICompositeNode)((ICompositeNode)node.Children[0]).Children[0]);
		}
	}
}
