/*
 * Maps an infill-type case to two nodes: a comment leaf and the infill case list composite from
 * HN_InfillCaseList_Mapper under a key ending in cases. Nothing is written back.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeCase
	//************************************************

	public class HN_InfillTypeCase_Mapper
	{
		public HN_InfillTypeCase_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillTypeCase* expr, string key)
		{
			INode[] l =  new INode[2];
			string s;

			HN_InfillCaseList_Mapper Cases_Mapper = new HN_InfillCaseList_Mapper();

			s = "Comment";

			l[0] =  new LeafNode(key + "HN_InfillTypeCase_Mapper" + s, s, HMerge.PermanentExtension.comment(expr));
			l[1] = Cases_Mapper.GetComposite(PermanentExtension.cases(expr), key + "HN_InfillTypeCase_Mapper" + "cases");


			return l;
		}
	}
}
