/*
 * Builds three nodes for a real-number list definition: the node the list-sum mapper returns for
 * the list, a name leaf and a persistence leaf.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeDefinitionRealNumbersList_Mapper
	{
		public HN_InfillTypeDefinitionRealNumbersList_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeDefinitionRealNumbersList* expr, String key)
		{
			INode[] nodes = new INode[3];

			HN_DblExpressionListSum_Mapper hN_DblExpressionListSum_Mapper = new HN_DblExpressionListSum_Mapper();

			String key1;
			String key2;
			

			int IsPers;


			// Parameter:const H_InfillTypeDefinitionRealNumbersList*
			// Node: CompositeNode
			key1 = "list";
			// The list-sum mapper's node goes into the array directly, with no wrapping composite,
			// unlike the other entries.
			nodes[0] = hN_DblExpressionListSum_Mapper.GetComposite(expr->SumRealNumberListPtr, key + "HN_InfillTypeDefinitionRealNumbersList_Mapper" + key1);
				
			// Parameter:H_String*
			// Node: LeafNode
			key1 = "name";

			// The name is copied into a managed string.
			nodes[1] = new LeafNode(key + "HN_InfillTypeDefinitionRealNumbersList_Mapper" + key1, "Name", new string(expr->Name));


			// Parameter:unsigned char
			// Node: LeafNode
			IsPers = expr->IsPersistent;
			key2 = "IsPersistent";

			String name;
			// The label is "True" only for a stored 1.
			if (IsPers == 1)
			{
				name = "True";
			}
			else
			{
				name = "False";
			}
			nodes[2] = new LeafNode(key + "HN_InfillTypeDefinitionRealNumbersList_Mapper" + key2, "Is persistent", IsPers, name);

			return nodes;
		}

	}
}
