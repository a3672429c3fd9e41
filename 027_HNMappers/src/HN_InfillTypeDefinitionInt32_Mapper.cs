/*
 * Maps an integer infill type definition to two nodes: a composite for its integer expression and
 * a leaf for its persistence flag. GetObject writes both back by finding the "Integer" and
 * "IsPersistent" children.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeDefinitionInt32_Mapper
	{
		public HN_InfillTypeDefinitionInt32_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeDefinitionInt32* expr, String key)
		{
			INode[] nodes = new INode[2];

			HN_VariableInt32Expression_Mapper hN_VariableInt32Expression_Mapper = new HN_VariableInt32Expression_Mapper();

			String key2;
			String key3;

			int IsPers;


			// Parameter:const H_InfillTypeDefinitionInt32*
			// Node: CompositeNode
			key3 = "Integer";
			nodes[0] = new CompositeNode(key + "HN_InfillTypeDefinitionInt32_Mapper" + key3,
				key3,
				hN_VariableInt32Expression_Mapper.GetComposite(expr->IntegerExpression, key + "HN_InfillTypeDefinitionInt32_Mapper" + "Integer"));
				

			// Parameter:unsigned char
			// Node: LeafNode
			IsPers = expr->IsPersistent;
			key2 = "IsPersistent";

			String name;
			// Only a stored 1 is labelled "True". A 0 or any other value gets "False", though the
			// leaf keeps the number itself.
			if (IsPers == 1)
			{
				name = "True";
			}
			else
			{
				name = "False";
			}
			nodes[1] = new LeafNode(key + "HN_InfillTypeDefinitionInt32_Mapper" + key2, "Is persistent", IsPers, name);

			return nodes;
		}

		public unsafe void GetObject(H_InfillTypeDefinitionInt32* expr, ICompositeNode node)
		{
			new HN_VariableInt32Expression_Mapper().GetObject(expr->IntegerExpression, (ICompositeNode)node.FindNode("Integer"));
			// Narrowing to byte keeps only the low 8 bits of ContainedObjectClassId.
			expr->IsPersistent = (byte)node.FindNode("IsPersistent").ContainedObjectClassId;
		}

	}
}
