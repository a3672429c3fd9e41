/*
 * Converts a native edge-to-node variable list into one labelled composite node and back again.
 * Both directions are delegated to Module1 with the element type H_EdgeToNodeVariable.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeToNodeVariableList
	//************************************************

	public class HN_EdgeToNodeVariableList_Mapper
	{
		public HN_EdgeToNodeVariableList_Mapper()
		{
		}


		public unsafe INode GetComposite(H_EdgeToNodeVariableList* expr, string key)
		{
		    // The composite keeps the list's address and gives its children the key prefix key
		    // plus this mapper's name, each labelled Variable.
		    return new CompositeNode(key + "HN_EdgeToNodeVariableList_Mapper", "Edge to node variables", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_EdgeToNodeVariable), key + "HN_EdgeToNodeVariableList_Mapper", "Variable"));
		}

		/// <summary>
		/// The list takes a copy of each merged variable.
		/// </summary>
		public unsafe void GetObject(H_EdgeToNodeVariableList* expr, ICompositeNode node)
		{
		    Module1.ListToObject((H_List*)expr, typeof(H_EdgeToNodeVariable), node);
		}
	}
}
