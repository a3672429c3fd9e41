/*
 * Builds one composite node, labelled Edge cases, for a native edge-case list. Module1.ListToNodes
 * fills its Case children from H_EdgeCase elements, and this mapper has no write-back.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity CaseList
	//************************************************

	public class HN_EdgeCaseList_Mapper
	{
		public HN_EdgeCaseList_Mapper()
		{
		}

		public unsafe INode GetComposite(H_EdgeCaseList* expr, string key)
		{
		    return new CompositeNode(key + "HN_EdgeCaseList_Mapper", "Edge cases", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_EdgeCase), key + "HN_EdgeCaseList_Mapper", "Case"));
		}
	}
}
