/*
 * Builds display nodes for an H_NodeTypePlane34Expression: a leaf holding its name text, and a
 * composite holding its offset as produced by HN_DblExpression_Mapper. Nothing here writes edits
 * back.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane34Expression_Mapper
	{


		public HN_NodeTypePlane34Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePlane34Expression* expr, string key)
		{

			INode[] Snodes = new INode[2];
			string Nname;
			
			Nname = "Name";
			// The leaf's value is a new managed string built from whatever Module1.dxt returns for
			// the name.
			Snodes[0] = new LeafNode(key + "HN_NodeTypePlane34Expression_Mapper" + Nname, Nname, new string(Module1.dxt(Module1.fyx(expr))));

			string Noffset;
			HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
			
			Noffset = "Offset";
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePlane34Expression_Mapper" + Noffset, Noffset
			, dblMapper.GetComposite(Module1.fyy(expr), key + "HN_NodeTypePlane34Expression_Mapper" + "Offset"));

			return Snodes;
			


		}
	}
}
