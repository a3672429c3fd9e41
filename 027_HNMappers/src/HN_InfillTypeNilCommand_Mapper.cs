/*
 * Shows a nil command as one leaf whose label and value are both "Nill command". GetObject leaves
 * the record unchanged.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeNilCommand_Mapper
	{
		public HN_InfillTypeNilCommand_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeNilCommand* expr, String key)
		{
			INode[] nodes = new INode[1];
			String key1;
			

			


			// Parameter:void
			// Node: LeafNode

			key1 = "Nill command";
			// The leaf key is the passed key plus the mapper name, with no part suffix.
			nodes[0] = new LeafNode(key + "HN_InfillTypeNilCommand_Mapper", key1, key1);

			return nodes;
		}

		public unsafe void GetObject(H_InfillTypeNilCommand* expr, ICompositeNode node)
		{
		}
	}
}
