/*
 * Maps one infill case to three nodes in a fixed order. These are the condition as a composite
 * from HN_Int32Expression_Mapper, the comment as a text leaf, and the infill command list
 * composite, placed as returned.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillCase
	//************************************************

	public class HN_InfillCase_Mapper
	{
		public HN_InfillCase_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillCase* expr, string key)
		{
			INode[] l =  new INode[3];
			string s;

			HN_Int32Expression_Mapper Condition_Mapper = new HN_Int32Expression_Mapper();
			HN_InfillTypeCommandList_Mapper Commands_Mapper = new HN_InfillTypeCommandList_Mapper();

			s = "Condition";
			// The condition composite and the expression mapper both use the same key ending,
			// Condition.
			l[0] =  new CompositeNode(key + "HN_InfillCase_Mapper" + s, s, (Condition_Mapper.GetComposite(PermanentExtension.condition(expr), key + "HN_InfillCase_Mapper" + "Condition")));
			l[1] =  new LeafNode(key + "HN_InfillCase_Mapper" + "Commentary", "Comments", HMerge.PermanentExtension.comment(expr));
			l[2] =  Commands_Mapper.GetComposite(PermanentExtension.commands(expr), key + "HN_InfillCase_Mapper" + "commands");


			return l;
		}
	}
}
