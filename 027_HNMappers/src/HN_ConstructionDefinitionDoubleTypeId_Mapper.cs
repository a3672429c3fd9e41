/*
 * Maps the DatabaseCode member of an H_ConstructionDefinitionDoubleTypeId struct to one composite
 * node labelled "Database code" and back. In both directions the member's contents are handed to
 * the DbTypId expression mapper.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;

	public unsafe class HN_ConstructionDefinitionDoubleTypeId_Mapper
	{
		public HN_ConstructionDefinitionDoubleTypeId_Mapper()
		{
		}

		public INode[] GetComposite(H_ConstructionDefinitionDoubleTypeId * expr, string key)
		{
			INode[] retVal = new INode[1];

			unchecked
			{				
				HN_VariableDbTypIdExpression_Mapper _DatabaseCode = new HN_VariableDbTypIdExpression_Mapper() ;
				// The member's address is stored on the composite, so later code can reach the
				// struct field through the node.
				IntPtr _DatabaseCodep = new IntPtr(&expr->DatabaseCode);
				retVal[0] = new CompositeNode(key + "HN_ConstructionDefinitionDoubleTypeId_Mapper" + "DatabaseCode", "Database code", _DatabaseCodep, _DatabaseCode.GetComposite(&expr->DatabaseCode, key + "HN_ConstructionDefinitionDoubleTypeId_Mapper" + "DatabaseCode"))	;

			}

			return retVal;

		}
		public void GetObject(H_ConstructionDefinitionDoubleTypeId * expr, ICompositeNode node)
		{
			HN_VariableDbTypIdExpression_Mapper _DatabaseCode = new HN_VariableDbTypIdExpression_Mapper();
			_DatabaseCode.GetObject(&expr->DatabaseCode, (ICompositeNode)node.FindNode("DatabaseCode"));

		}
	}
}
