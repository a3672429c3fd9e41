/*
 * Maps an H_NodeTypePoint34Expression to no nodes at all: GetComposite returns an empty array, and
 * GetObject leaves both the expression and the node untouched.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePoint34Expression_Mapper
	{


		public HN_NodeTypePoint34Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePoint34Expression* expr, string key)
		{

			INode[] Snodes = new INode[0];
			
			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePoint34Expression* expr, ICompositeNode node)
		{
			
		}
	}
}
