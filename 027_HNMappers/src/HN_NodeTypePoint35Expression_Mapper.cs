/*
 * Builds a single leaf node showing the name text of an H_NodeTypePoint35Expression, read through
 * Module1.gbx and Module1.dxt.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePoint35Expression_Mapper
	{


		public HN_NodeTypePoint35Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePoint35Expression* expr, string key)
		{

			INode[] Snodes = new INode[1];
			
			// For example, with key "A" the leaf key is
			// "AHN_NodeTypePoint35Expression_Mappername".
			Snodes[0] = new LeafNode(key + "HN_NodeTypePoint35Expression_Mapper" + "name", "Name", new string(Module1.dxt(Module1.gbx(expr))));

			
			return Snodes;
			


		}
	}
}
