/*
 * Wraps a native edge-type command list as one composite node labelled Edge type commands that
 * keeps the list's address. Module1.ListToNodes builds the Command children from H_EdgeTypeCommand
 * elements.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeCommandList
	//************************************************

	public class HN_EdgeTypeCommandList_Mapper
	{
		public HN_EdgeTypeCommandList_Mapper()
		{
		}

		public unsafe INode GetComposite(H_EdgeTypeCommandList* expr, string key)
		{
		    return new CompositeNode(key + "HN_EdgeTypeCommandList_Mapper", "Edge type commands", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_EdgeTypeCommand), key + "HN_EdgeTypeCommandList_Mapper", "Command"));
		}
	}
}
