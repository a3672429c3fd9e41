/*
 * Writes an infill type error back from the "message", "show_im" and "type" children of a merged
 * node.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeError_Mapper
	{
		public HN_InfillTypeError_Mapper()
		{
		}

		public unsafe void GetObject(H_InfillTypeError* expr, ICompositeNode node)
		{
			HN_Choice8_Mapper hN_Choice8_Mapper = new HN_Choice8_Mapper();
			int IsShowImm;
			IntPtr tmp;

			// Parameter:H_String*
			// Node: LeafNode
			tmp = ((ILeafNode)node.FindNode("message")).ObjectPointer;

			// The record takes the leaf's pointer itself, so the message string is shared, not
			// copied.
			expr->Message=(H_String*)tmp.ToPointer();


			// Parameter:unsigned char
			// Node: LeafNode
			IsShowImm = (byte)node.FindNode("show_im").ContainedObjectClassId;

			expr->ShowIm = (byte)IsShowImm;

			

			hN_Choice8_Mapper.GetObject(&expr->Type,
				(ICompositeNode)node.FindNode("type"));
		}

	}
}
