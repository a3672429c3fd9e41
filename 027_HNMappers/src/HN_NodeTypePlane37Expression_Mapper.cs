/*
 * Builds display nodes for an H_NodeTypePlane37Expression: a name leaf, and an offset composite
 * from HN_DblExpression_Mapper. It only reads from the expression.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane37Expression_Mapper
	{


		public HN_NodeTypePlane37Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePlane37Expression* expr, string key)
		{

			INode[] Snodes = new INode[2];
			string _name;
			
			
			
			_name = "name";
			// Key suffixes are lower case ("name", "offset") while the display labels are
			// capitalised. For example, with key "A" the leaf key is
			// "AHN_NodeTypePlane37Expression_Mappername".
			Snodes[0] = new LeafNode(key + "HN_NodeTypePlane37Expression_Mapper" + _name, "Name", new string(Module1.dxt(Module1.gbd(expr))));

			string _Noffset;
			HN_DblExpression_Mapper dblMapper = new HN_DblExpression_Mapper();
			
			_Noffset = "offset";
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePlane37Expression_Mapper" + _Noffset, "Offset", dblMapper.GetComposite(Module1.gbe(expr), key + "HN_NodeTypePlane37Expression_Mapper" + _Noffset));

			return Snodes;
			


		}
	}
}
