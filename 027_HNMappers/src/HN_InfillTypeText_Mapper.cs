/*
 * GetObject takes the pointer held by the node named Text, casts it to H_Dtext and passes it with
 * the entity's text field to PermanentExtension.Text. There is no read direction here.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeText
	//************************************************

	public class HN_InfillTypeText_Mapper
	{
		public HN_InfillTypeText_Mapper()
		{
		}

		unsafe public void GetObject(H_InfillTypeText* expr, HMerge.Base.ICompositeNode node)
		{
			IntPtr oPtr = node.FindNode("Text").ObjectPointer;

			HMerge.PermanentExtension.Text(HMerge.PermanentExtension.text(expr),(H_Dtext*) oPtr.ToPointer());
		}
	}
}
