/*
 * Wraps a native infill-type command list as one composite node labelled Infill type commands that
 * keeps the list's address. Module1.ListToNodes builds the Command children from
 * H_InfillTypeCommand elements.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeCommandList
	//************************************************

	public class HN_InfillTypeCommandList_Mapper
	{
		public HN_InfillTypeCommandList_Mapper()
		{
		}

		public unsafe INode GetComposite(H_InfillTypeCommandList* expr, string key)
		{
		    return new CompositeNode(key + "HN_InfillTypeCommandList_Mapper", "Infill type commands", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_InfillTypeCommand), key + "HN_InfillTypeCommandList_Mapper", "Command"));
		}
	}
}
