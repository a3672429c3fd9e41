/*
 * Maps one sheet-metal corner to two child nodes: a reference-point leaf and a nested
 * corner-dimension composite. GetObject writes both back. Both directions reach the fields through
 * PermanentExtension accessors, using the corner part for the reference point and
 * HN_CornerDimension_Mapper for the dimensions.
 */
using System;
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdeTypeSheetMetalCorner
	//************************************************

	public class HN_EdeTypeSheetMetalCorner_Mapper
	{
		public HN_EdeTypeSheetMetalCorner_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_EdeTypeSheetMetalCorner* expr, string key)
		{
			INode[] l =  new INode[2];

			HN_CornerDimension_Mapper corner_dim_Mapper = new HN_CornerDimension_Mapper();

			UInt16 refPoint = PermanentExtension.refpkt(PermanentExtension.corner(expr));
			l[0] =  new LeafNode(key + "HN_EdeTypeSheetMetalCorner_Mapper" + "refpkt", "Reference point", PermanentExtension.refpkt(PermanentExtension.corner(expr)), refPoint.ToString());
			l[1] =  new CompositeNode(key + "HN_EdeTypeSheetMetalCorner_Mapper" + "corner_dim", "Corner dim", corner_dim_Mapper.GetComposite(PermanentExtension.corner_dim(expr), key + "HN_EdeTypeSheetMetalCorner_Mapper" + "corner_dim"));

			return l;
		}
		unsafe public void GetObject(HMerge.Base.ICompositeNode node, H_EdeTypeSheetMetalCorner* obj)
		{

			// In an unchecked context the class id is narrowed to 16 bits, so 70000 would be
			// stored as 4464.
			PermanentExtension.refpkt(PermanentExtension.corner(obj),        (UInt16) node.FindNode("refpkt").ContainedObjectClassId);

			HN_CornerDimension_Mapper corner_dim_Mapper = new HN_CornerDimension_Mapper();

			// The node named corner_dim must be a composite, or the explicit cast throws.
			corner_dim_Mapper.GetObject(PermanentExtension.corner_dim(obj), (ICompositeNode)node.FindNode("corner_dim"));
		}

	}
}
