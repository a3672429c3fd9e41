/*
 * Maps an edge-type case to two nodes: a comment leaf and the case list composite built by
 * HN_EdgeCaseList_Mapper under a key ending in cases. Nothing is written back.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeCase
	//************************************************

	public class HN_EdgeTypeCase_Mapper
	{
		public HN_EdgeTypeCase_Mapper()
		{
		}


		unsafe public INode[] GetComposite(H_EdgeTypeCase* expr, string key)
		{
			INode[] l =  new INode[2];
			string s;


			HN_EdgeCaseList_Mapper Cases_Mapper = new HN_EdgeCaseList_Mapper();

			s = "Comment";

			l[0] =  new LeafNode(key + "HN_EdgeTypeCase_Mapper" + s, s, HMerge.PermanentExtension.comment(expr));
			l[1] =  Cases_Mapper.GetComposite(PermanentExtension.cases(expr), key + "HN_EdgeTypeCase_Mapper" + "cases");

			return l;
		}
	}
}
