/*
 * Maps an infill-type boolean definition to a Bool composite from HN_VariableBoolDefinition_Mapper
 * and a persistence leaf. GetObject writes both back by node name.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeDefinitionBool
	//************************************************

	public class HN_InfillTypeDefinitionBool_Mapper
	{
		public HN_InfillTypeDefinitionBool_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillTypeDefinitionBool* expr, string key)
		{
			INode[] l =  new INode[2];
			string s;

			HN_VariableBoolDefinition_Mapper Bool_Mapper = new HN_VariableBoolDefinition_Mapper();

			s = "Bool";
			l[0] =  new CompositeNode(key + "HN_InfillTypeDefinitionBool_Mapper" + s, s, (Bool_Mapper.GetComposite(PermanentExtension.varbool(expr), key + "HN_InfillTypeDefinitionBool_Mapper" + "Bool")));


			// The display text is "True" only for exactly 1; 0, 2 and other values show "False",
			// while the leaf keeps the raw value.
			if (HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)) == 1)
				s = "True";
			else
				s = "False";

			l[1] =  new LeafNode(key + "HN_InfillTypeDefinitionBool_Mapper" + "IsPersistent", "Is persistent", HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)),  s);


			return l;
		}
		unsafe public void GetObject(H_InfillTypeDefinitionBool* expr, HMerge.Base.ICompositeNode node)
		{
			HN_VariableBoolDefinition_Mapper Bool_Mapper = new HN_VariableBoolDefinition_Mapper();

			// Here the nested Bool values are written before persistence, and the node must be a
			// composite or the cast throws.
			Bool_Mapper.GetObject(PermanentExtension.varbool(expr), (ICompositeNode)node.FindNode("Bool"));
			// Only the low eight bits of the class id are kept.
			PermanentExtension.IsPersistent(PermanentExtension.ispersistent(expr), (byte)node.FindNode("IsPersistent").ContainedObjectClassId);
		}
	}
}
