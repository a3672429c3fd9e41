/*
 * Maps an edge-type function to four nodes in order. These are its condition as a nested integer
 * expression composite, a comment leaf, a name leaf read through FunctionName, and the command
 * list composite from HN_EdgeTypeCommandList_Mapper.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeFunction
	//************************************************

	public class HN_EdgeTypeFunction_Mapper
	{
		public HN_EdgeTypeFunction_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_EdgeTypeFunction* expr, string key)
		{
			INode[] l =  new INode[4];

			HN_Int32Expression_Mapper Condition_Mapper = new HN_Int32Expression_Mapper();
			HN_EdgeTypeCommandList_Mapper Commands_list_Mapper = new HN_EdgeTypeCommandList_Mapper();

			string s;


			s = "Condition";
			l[0] =  new CompositeNode(key + "HN_EdgeTypeFunction_Mapper" + s, s, (Condition_Mapper.GetComposite(PermanentExtension.condition(expr), key + "HN_EdgeTypeFunction_Mapper" + "Condition")));

			l[1] =  new LeafNode(key + "HN_EdgeTypeFunction_Mapper" + "Commentary", "Comments", HMerge.PermanentExtension.comment(expr));

			s = "Name";
			l[2] =  new LeafNode(key + "HN_EdgeTypeFunction_Mapper" + s, s, HMerge.PermanentExtension.FunctionName(expr));

			// The command list mapper returns its own composite, so it fills the last slot
			// directly, and its key ends in commands_list.
			l[3] = Commands_list_Mapper.GetComposite(PermanentExtension.commands_list(expr), key + "HN_EdgeTypeFunction_Mapper" + "commands_list");

			return l;
		}
	}
}
