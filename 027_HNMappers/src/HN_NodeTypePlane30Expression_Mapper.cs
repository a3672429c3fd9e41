/*
 * Converts an H_NodeTypePlane30Expression into four display nodes and writes edited node values
 * back into it. GetComposite wraps one integer sub-expression and three double sub-expressions in
 * CompositeNodes, and HN_Int32Expression_Mapper and HN_DblExpression_Mapper fill in their
 * contents. GetObject hands the same four sub-expressions back to those mappers in the same order.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane30Expression_Mapper
	{


		public HN_NodeTypePlane30Expression_Mapper()
		{
		}
		

		/// <summary>
		/// Each child key is the caller's key, then the class name, then a dotted suffix. For
		/// example, with key "A." the first child's key is
		/// "A.HN_NodeTypePlane30Expression_Mapper.EdgeNumber".
		/// </summary>
		public unsafe INode[] GetComposite(H_NodeTypePlane30Expression* expr, string key)
		{

			INode[] Snodes = new INode[4];
			HN_Int32Expression_Mapper int32Mapper = new HN_Int32Expression_Mapper();
			
			
			Snodes[0] = new CompositeNode(key + "HN_NodeTypePlane30Expression_Mapper" + ".EdgeNumber", "Edge number"
			, int32Mapper.GetComposite(Module1.fyi(expr), key + "HN_NodeTypePlane30Expression_Mapper" + ".EdgeNumber"));
			HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
			
			
			// Offset, Phi and Delta are all reached through Module1.fyj(expr) before their own
			// accessor, while the edge number is read from expr directly.
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePlane30Expression_Mapper" + ".Offset", "Offset"
			, dblMapper.GetComposite(Module1.fyf(Module1.fyj(expr)), key + "HN_NodeTypePlane30Expression_Mapper" + ".Offset"));
			
			
			Snodes[2] = new CompositeNode(key + "HN_NodeTypePlane30Expression_Mapper" + ".Phi", "Phi"
			, dblMapper.GetComposite(Module1.fyg(Module1.fyj(expr)), key + "HN_NodeTypePlane30Expression_Mapper" + ".Phi"));
			
			
			Snodes[3] = new CompositeNode(key + "HN_NodeTypePlane30Expression_Mapper" + ".Delta", "Delta"
			, dblMapper.GetComposite(Module1.fyh(Module1.fyj(expr)), key + "HN_NodeTypePlane30Expression_Mapper" + ".Delta"));

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePlane30Expression* expr, ICompositeNode node)
		{
			
			HN_Int32Expression_Mapper int32Mapper = new HN_Int32Expression_Mapper();
			HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
			// Children are addressed by position, so indexes 0 to 3 must stay in the order
			// GetComposite fills Snodes.
			int32Mapper.GetObject((ICompositeNode)node.Children[0], Module1.fyi(expr));
			dblMapper.GetObject((ICompositeNode)node.Children[1], Module1.fyf(Module1.fyj(expr)));
			dblMapper.GetObject((ICompositeNode)node.Children[2], Module1.fyg(Module1.fyj(expr)));
			dblMapper.GetObject((ICompositeNode)node.Children[3], Module1.fyh(Module1.fyj(expr)));
		}
	}
}
