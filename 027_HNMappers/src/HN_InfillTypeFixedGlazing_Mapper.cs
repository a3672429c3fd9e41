/*
 * Shows the glazing variant of a fixed glazing infill type as one leaf labelled with a type name.
 * It writes the variant back by handing the variant a merged leaf points to over to
 * H_InfillTypeFixedGlazing.SetValue.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeFixedGlazing_Mapper
	{
		public HN_InfillTypeFixedGlazing_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeFixedGlazing* expr, String key)
		{
			String astrItemName;
			IntPtr tmp;

			INode[] nodes = new INode[1];

            // The case chosen is the enumerator one above the stored type. A value that matches
            // none of them gets a single space.
            switch ((int)expr->GlazingVariant.FixedGlazingExpressionType + 1)
			{
			case (int)FixedGlazingExpressionType.FG_FAIL:
				astrItemName = "FG_FAIL";
				break;			
			case (int)FixedGlazingExpressionType.FG_PANEL:
				astrItemName = "FG_PANEL";
				break;			
			case (int)FixedGlazingExpressionType.FG_GLASS1:
				astrItemName = "FG_GLASS1";
				break;			
			case (int)FixedGlazingExpressionType.FG_GLASS2:
				astrItemName = "FG_GLASS2";
				break;			
			case (int)FixedGlazingExpressionType.FG_EXPRESSION:
				astrItemName = "FG_EXPRESSION";
				break;			
			case (int)FixedGlazingExpressionType.FG_GLASSTABLE:
				astrItemName = "FG_GLASSTABLE";
				break;			
			case (int)FixedGlazingExpressionType.FG_GLASS:
				astrItemName = "FG_GLASS";
				break;			
			default:
				astrItemName = " ";
				break;			
			case (int)FixedGlazingExpressionType.FG_MAX:
				astrItemName = "FG_MAX";
				break;
			}
			// The leaf keeps the variant's address, and its key ignores the key argument.
			tmp = new IntPtr((void*)&expr->GlazingVariant);
			nodes[0] = new LeafNode("HN_InfillTypeFixedGlazing_Mapper.FixedGlazing",
				"Fixed glazing", astrItemName, tmp);
			return nodes;
		}

		public unsafe void GetObject(H_InfillTypeFixedGlazing* expr, ICompositeNode node)
		{
			IntPtr tmp;

			// ObjectPointer is the variant address carried by the found leaf; SetValue receives it
			// as the source.
			tmp = node.FindNode(".FixedGlazing").ObjectPointer;
			H_InfillTypeFixedGlazing.SetValue(&expr->GlazingVariant, (H_PtrC*)tmp.ToPointer(), Common.Const.NoError());
		}
	}
}
