/*
 * Wraps a native sheet-metal corner list as a merge-tree node and writes a merged node back into
 * it. GetComposite and GetObject both pass the list pointer, cast to H_List, to Module1 with the
 * element type H_EdeTypeSheetMetalCorner.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdeTypeSheetMetalCornerList
	//************************************************

	public class HN_EdeTypeSheetMetalCornerList_Mapper
	{
		public HN_EdeTypeSheetMetalCornerList_Mapper()
		{
		}


		public unsafe INode GetComposite(H_EdeTypeSheetMetalCornerList* expr, string key)
		{
		    // The node keeps the list's address, and its children get the key prefix key plus this
		    // mapper's name, each labelled Corner.
		    return new CompositeNode(key + "HN_EdeTypeSheetMetalCornerList_Mapper", "Corners", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_EdeTypeSheetMetalCorner), key + "HN_EdeTypeSheetMetalCornerList_Mapper", "Corner"));
		}

		/// <summary>
		/// The list takes a copy of each merged corner.
		/// </summary>
		public unsafe void GetObject(H_EdeTypeSheetMetalCornerList* expr, ICompositeNode node)
		{
		    Module1.ListToObject((H_List*)expr, typeof(H_EdeTypeSheetMetalCorner), node);
		}
	}
}
