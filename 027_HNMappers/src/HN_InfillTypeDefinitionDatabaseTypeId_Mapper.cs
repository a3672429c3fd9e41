/*
 * Maps an infill type definition by database type id to two nodes: a composite for the id
 * expression and a leaf for the persistence flag. GetObject writes both back by finding the
 * "DbTypId" and "IsPersistent" children of a merged node.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeDefinitionDatabaseTypeId_Mapper
	{
		public HN_InfillTypeDefinitionDatabaseTypeId_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeDefinitionDatabaseTypeId* expr, String key)
		{
			INode[] nodes = new INode[2];

			HN_VariableDbTypIdExpression_Mapper hN_VariableDbTypIdExpression_Mapper = new HN_VariableDbTypIdExpression_Mapper();

			String name;

			int IsPers;


			// Parameter:const H_InfillTypeDefinitionDatabaseTypeId*
			// Node: CompositeNode
			nodes[0] = new CompositeNode(key + "HN_InfillTypeDefinitionDatabaseTypeId_Mapper" + "DbTypId",
				"Database Id",
				hN_VariableDbTypIdExpression_Mapper.GetComposite(expr->DbTypIdExpression, key + "HN_InfillTypeDefinitionDatabaseTypeId_Mapper" + "DbTypId"));
			
			
			// Parameter:unsigned char
			// Node: LeafNode
			IsPers = expr->IsPersistent;

			// Only exactly 1 reads as "True". Any other byte, such as 2, shows "False", while the
			// leaf still keeps the raw value.
			if (IsPers == 1)
			{
				name = "True";
			}
			else
			{
				name = "False";
			}
			nodes[1] = new LeafNode(key + "HN_InfillTypeDefinitionDatabaseTypeId_Mapper" + "IsPersistent", "Is persistent", IsPers, name);

			return nodes;
		}

		public unsafe void GetObject(H_InfillTypeDefinitionDatabaseTypeId* expr, ICompositeNode node)
		{
			new HN_VariableDbTypIdExpression_Mapper().GetObject(expr->DbTypIdExpression, (ICompositeNode)node.FindNode("DbTypId"));
			// The flag is read back from ContainedObjectClassId and narrowed to a byte.
			expr->IsPersistent = (byte)node.FindNode("IsPersistent").ContainedObjectClassId;
		}

	}
}
