/*
 * Wraps a native infill-to-edge variable list as one composite node labelled Infill to edge
 * variables that keeps the list's address. Module1.ListToNodes builds the Variable children from
 * H_InfillToEdgeVariable elements.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillToEdgeVariableList
	//************************************************

	public class HN_InfillToEdgeVariableList_Mapper
	{
		public HN_InfillToEdgeVariableList_Mapper()
		{
		}


		public unsafe INode GetComposite(H_InfillToEdgeVariableList* expr, string key)
		{
		    return new CompositeNode(key + "HN_InfillToEdgeVariableList_Mapper", "Infill to edge variables", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_InfillToEdgeVariable), key + "HN_InfillToEdgeVariableList_Mapper", "Variable"));
		}
	}
}
