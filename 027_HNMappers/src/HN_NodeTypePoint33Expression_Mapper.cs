/*
 * Maps an H_NodeTypePoint33Expression to three nodes and back: a group holding a nested point, an
 * edge code and a local offset. GetComposite uses HN_NodeTypePoint3Expression_Mapper for the
 * point, HN_Int32Expression_Mapper for the edge code and HN_DblExpression_Mapper for the offset.
 * GetObject walks the children in the same positions. It passes the edge code and offset nodes
 * themselves to their mappers, rather than a first child.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Drawing;
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePoint33Expression_Mapper
	{


		public HN_NodeTypePoint33Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePoint33Expression* expr, string key)
		{

			INode[] Snodes = new INode[3];
			
			INode[] point_0;
			
			
			HN_NodeTypePoint3Expression_Mapper pointMapper = new HN_NodeTypePoint3Expression_Mapper();
			
			point_0 = new INode[1] ;
			point_0[0] = pointMapper.GetComposite(*Module1.fzf(expr), key + "HN_NodeTypePoint33Expression_Mapper" + "point_0");
			
			Snodes[0] = new CompositeNode(key + "HN_NodeTypePoint33Expression_Mapper" + "point_0", "Point"
			, point_0);
			HN_Int32Expression_Mapper edgeCodeMapper = new HN_Int32Expression_Mapper();
			
			
			// The edge code and offset composites take their children straight from the scalar
			// mappers, with no extra wrapper level.
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePoint33Expression_Mapper" + "Edge_Code", "Edge code"
			, edgeCodeMapper.GetComposite(Module1.gcd(expr), key + "HN_NodeTypePoint33Expression_Mapper" + "Edge_Code"));
			HN_DblExpression_Mapper offsetMapper = new HN_DblExpression_Mapper();
			
			
			Snodes[2] = new CompositeNode(key + "HN_NodeTypePoint33Expression_Mapper" + "local_offset", "Local offset"
			, offsetMapper.GetComposite(Module1.gce(expr), key + "HN_NodeTypePoint33Expression_Mapper" + "local_offset"));

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePoint33Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypePoint3Expression_Mapper pointMapper = new HN_NodeTypePoint3Expression_Mapper();
			
			var point_0 = ((ICompositeNode)node.Children[0]).Children[0].ObjectPointer;
			
			// The point's pointer is handed to Module1 before the point mapper updates it from the
			// same child node.
			Module1.gcc(expr, Module1.fwc((H_NodeTypePoint3Expression*)point_0.ToPointer()));
			pointMapper.GetObject(*Module1.fzf(expr), (ICompositeNode)((ICompositeNode)node.Children[0]).Children[0]);
			HN_Int32Expression_Mapper edgeCodeMapper = new HN_Int32Expression_Mapper();
			edgeCodeMapper.GetObject((ICompositeNode)node.Children[1], Module1.gcd(expr));
			HN_DblExpression_Mapper offsetMapper = new HN_DblExpression_Mapper();
			offsetMapper.GetObject((ICompositeNode)node.Children[2], Module1.gce(expr));
		}
	}
}
