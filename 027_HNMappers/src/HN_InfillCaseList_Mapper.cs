/*
 * Wraps a native infill case list as one composite node labelled Infill cases that keeps the
 * list's address. Module1.ListToNodes builds the Case children from H_InfillCase elements.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillCaseList
	//************************************************

	public class HN_InfillCaseList_Mapper
	{
		public HN_InfillCaseList_Mapper()
		{
		}


		public unsafe INode GetComposite(H_InfillCaseList* expr, string key)
		{
		    return new CompositeNode(key + "HN_InfillCaseList_Mapper", "Infill cases", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_InfillCase), key + "HN_InfillCaseList_Mapper", "Case"));
		}
	}
}
