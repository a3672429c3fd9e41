/*
 * Shows the Text member of an H_ConstructionText struct as one leaf that holds its characters as a
 * string along with the member's address, and restores the member from that address.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;

	public unsafe class HN_ConstructionText_Mapper
	{
		public HN_ConstructionText_Mapper()
		{
		}

		public INode[] GetComposite(H_ConstructionText * expr, string key)
		{
			INode[] retVal = new INode[1];

			unchecked
			{				
				IntPtr _Text = new IntPtr(&expr->Text);
				retVal[0] = new LeafNode(key + "HN_ConstructionText_Mapper" + ".Text", "Text", new string(homedir64.charPtr(expr->Text.Text)), _Text);				

			}

			return retVal;

		}
		public void GetObject(H_ConstructionText * expr, ICompositeNode node)
		{
			IntPtr Textp = ((LeafNode)node.FindNode("HN_ConstructionText_Mapper" + ".Text")).ObjectPointer;
			// The whole H_Dtext value is copied from the leaf's stored address; the displayed
			// string is not parsed back.
			expr->Text = *(H_Dtext*)Textp.ToPointer();

		}
	}
}
