/*
 * Builds four nodes for an infill type function: a condition composite from the Int32 expression
 * mapper, leaves for its commentary and name, and the node the command-list mapper returns for its
 * commands.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeFunction_Mapper
	{
		public HN_InfillTypeFunction_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeFunction* expr, String key)
		{
			INode[] nodes = new INode[4];

			HN_InfillTypeCommandList_Mapper hN_InfillTypeCommandList_Mapper = new HN_InfillTypeCommandList_Mapper();
			HN_Int32Expression_Mapper hN_Int32Expression_Mapper;

			String key1;
			String key2;
			


			// Parameter:H_Int32Expression*
			// Node: CompositeNode		
			
			hN_Int32Expression_Mapper = new HN_Int32Expression_Mapper();
			key1 = "Condition";

			// Each key is the passed key, then the mapper name, then a part name. For example, "K"
			// gives "KHN_InfillTypeFunction_MapperCondition".
			nodes[0] = new CompositeNode(key + "HN_InfillTypeFunction_Mapper" + key1,
					key1,
					hN_Int32Expression_Mapper.GetComposite(expr->Condition,
					key + "HN_InfillTypeFunction_Mapper" + "Condition"));
			

			// Parameter:H_String*
			// Node: LeafNode
			key1 = "Commentary";

			// The commentary and the name are copied into managed strings.
			nodes[1] = new LeafNode(key + "HN_InfillTypeFunction_Mapper" + key1, "Comments", new string(expr->Commentary));



			// Parameter:H_String*
			// Node: LeafNode
			key2 = "Name";

			nodes[2] = new LeafNode(key + "HN_InfillTypeFunction_Mapper" + key2, key2, new string(expr->Name));



			// Parameter:H_InfillTypeCommandList*
			// Node: CompositeNode	
			nodes[3] = hN_InfillTypeCommandList_Mapper.GetComposite(expr->CommandsEntryPtr, key + "HN_InfillTypeFunction_Mapper" + "commands_list");
				
			return nodes;
		}

	}
}
