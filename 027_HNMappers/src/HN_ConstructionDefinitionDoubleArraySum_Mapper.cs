/*
 * Maps the DoubleArraySum member of an H_ConstructionDefinitionDoubleArraySum struct to a single
 * composite node labelled "Array" and back. In both directions all element handling goes to the
 * double array expression mapper. The composite also records the member's address, which ties the
 * node to the struct it was built from.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;

	public unsafe class HN_ConstructionDefinitionDoubleArraySum_Mapper
	{
		public HN_ConstructionDefinitionDoubleArraySum_Mapper()
		{
		}

		public INode[] GetComposite(H_ConstructionDefinitionDoubleArraySum * expr, string key)
		{
			INode[] retVal = new INode[1];

			unchecked
			{				
				HN_VariableDoubleArrayExpression_Mapper _DoubleArraySum = new HN_VariableDoubleArrayExpression_Mapper() ;
				IntPtr _DoubleArraySump = new IntPtr(&expr->DoubleArraySum);
				retVal[0] = new CompositeNode(key + "HN_ConstructionDefinitionDoubleArraySum_Mapper" + "DoubleArraySum", "Array", _DoubleArraySump, _DoubleArraySum.GetComposite(&expr->DoubleArraySum, key + "HN_ConstructionDefinitionDoubleArraySum_Mapper" + "DoubleArraySum"))	;

			}

			return retVal;

		}
		public void GetObject(H_ConstructionDefinitionDoubleArraySum * expr, ICompositeNode node)
		{
			HN_VariableDoubleArrayExpression_Mapper _DoubleArraySum = new HN_VariableDoubleArrayExpression_Mapper();
			// GetObject finds the child by its short field name, not by the full key built in
			// GetComposite.
			_DoubleArraySum.GetObject(&expr->DoubleArraySum, (ICompositeNode)node.FindNode("DoubleArraySum"));

		}
	}
}
