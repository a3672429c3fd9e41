/*
 * Maps one edge case to three child nodes in a fixed order. These are the condition as a composite
 * from HN_Int32Expression_Mapper, the comment as a text leaf, and the command list composite from
 * HN_EdgeTypeCommandList_Mapper.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeCase
	//************************************************

	public class HN_EdgeCase_Mapper
	{
		public HN_EdgeCase_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_EdgeCase* expr, string key)
		{
			INode[] l =  new INode[3];
			string s;

			HN_Int32Expression_Mapper Condition_Mapper = new HN_Int32Expression_Mapper();
			HN_EdgeTypeCommandList_Mapper Commands_Mapper = new HN_EdgeTypeCommandList_Mapper();

			s = "Condition";
			l[0] =  new CompositeNode(key + "HN_EdgeCase_Mapper" + s, s, (Condition_Mapper.GetComposite(PermanentExtension.condition(expr), key + "HN_EdgeCase_Mapper" + "Condition")));
			l[1] =  new LeafNode(key + "HN_EdgeCase_Mapper" + "Commentary", "Comments", HMerge.PermanentExtension.comment(expr));
			// The list mapper already returns a single composite node, so it goes into the array
			// without another wrapper, unlike the condition.
			l[2] = Commands_Mapper.GetComposite(PermanentExtension.commands(expr), key + "HN_EdgeCase_Mapper" + "commands");


			return l;
		}
	}
}
