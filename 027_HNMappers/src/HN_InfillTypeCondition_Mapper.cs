/*
 * Maps an infill-type condition to three nodes in order: its expression as a nested integer
 * expression composite, a comment leaf, and the infill command list composite, placed as returned.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeCondition
	//************************************************

	public class HN_InfillTypeCondition_Mapper
	{
		public HN_InfillTypeCondition_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillTypeCondition* expr, string key)
		{
			INode[] l =  new INode[3];
			string s;

			HN_Int32Expression_Mapper Expression_Mapper = new HN_Int32Expression_Mapper();
			HN_InfillTypeCommandList_Mapper Commands_Mapper = new HN_InfillTypeCommandList_Mapper();

			s = "Expression";
			// The first two keys use the prefix IH_InfillTypeCondition, the second with a space
			// after it. The nested expression and command keys use HN_InfillTypeCondition_Mapper
			// instead.
			l[0] =  new CompositeNode(key + "IH_InfillTypeCondition" + s, s, (Expression_Mapper.GetComposite(PermanentExtension.expression(expr), key + "HN_InfillTypeCondition_Mapper" + "Expression")));

			s = "Comment";
			l[1] =  new LeafNode(key + "IH_InfillTypeCondition " + s, s, HMerge.PermanentExtension.comment(expr));

			l[2] = Commands_Mapper.GetComposite(PermanentExtension.commands(expr), key + "HN_InfillTypeCondition_Mapper" + "commands");

			return l;
		}
	}
}
