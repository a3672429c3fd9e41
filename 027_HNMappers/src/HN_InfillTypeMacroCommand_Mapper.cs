/*
 * Builds two nodes for a macro command: a composite for its database type number, filled by the
 * DbTypeId expression mapper, and a leaf for its comment text.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeMacroCommand_Mapper
	{
		public HN_InfillTypeMacroCommand_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeMacroCommand* expr, String key)
		{
			INode[] nodes = new INode[2];

			HN_DbTypeIdExpression_Mapper hN_DbTypeIdExpression_Mapper = new HN_DbTypeIdExpression_Mapper();

			String key1;
			

			


			// Parameter:H_DbTypeIdExpression*
			// Node: CompositeNode
			key1 = "nummer";
			// For key "K", the composite's key is "KHN_InfillTypeMacroCommand_Mappernummer", and
			// the same string prefixes the nested nodes.
			nodes[0] = new CompositeNode(key + "HN_InfillTypeMacroCommand_Mapper" + key1,
				"Nummer",
				hN_DbTypeIdExpression_Mapper.GetComposite(expr->DbTypeNumer,
				key + "HN_InfillTypeMacroCommand_Mapper" + "nummer"));
			


			// Parameter:H_String*
			// Node: LeafNode
			key1 = "Comment";
			nodes[1] = new LeafNode(key + "HN_InfillTypeMacroCommand_Mapper" + key1, key1, new string(expr->Commentary));

			return nodes;
		}

	}
}
