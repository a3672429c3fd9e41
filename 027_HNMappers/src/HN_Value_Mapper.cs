/*
 * Shows a value entity as a single leaf whose text is the string form of the real value and which
 * holds the address of that real field. Its key is the prefix plus HN_Value_Mapper.value.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_Value
	//************************************************

	public class HN_Value_Mapper
	{
		public HN_Value_Mapper()
		{
		}


		public unsafe INode[] GetComposite(H_Value* expr, string key)
		{
		    INode[] index = new INode[1];
		    index[0] = new LeafNode(key + "HN_Value_Mapper" + ".value", "Value", (*expr->Real()).ToString(), new IntPtr(expr->Real()));
		    return index;
		}
	}
}
