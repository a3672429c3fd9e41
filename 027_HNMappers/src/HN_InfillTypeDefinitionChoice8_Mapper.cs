/*
 * Maps an infill-type Choice8 definition to a YesNo composite from
 * HN_VariableChoice8Expression_Mapper and a persistence leaf. GetObject writes both back by
 * looking up YesNo and IsPersistent.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeDefinitionChoice8
	//************************************************

	public class HN_InfillTypeDefinitionChoice8_Mapper
	{
		public HN_InfillTypeDefinitionChoice8_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillTypeDefinitionChoice8* expr, string key)
		{
			INode[] l =  new INode[2];
			string s;

			HN_VariableChoice8Expression_Mapper ChoiceArticle_Mapper = new HN_VariableChoice8Expression_Mapper();

			// The label is the literal text Yes//No, since a regular string keeps both slashes,
			// while the key ends in YesNo.
			l[0] =  new CompositeNode(key + "HN_InfillTypeDefinitionChoice8_Mapper" + "YesNo", "Yes//No", (ChoiceArticle_Mapper.GetComposite(PermanentExtension.yesno(expr), key + "HN_InfillTypeDefinitionChoice8_Mapper" + "YesNo")));


			// Exactly 1 shows "True" and any other value shows "False", with the raw number kept
			// in the leaf.
			if (HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)) == 1)
				s = "True";
			else
				s = "False";

			l[1] =  new LeafNode(key + "HN_InfillTypeDefinitionChoice8_Mapper" + "IsPersistent", "Is persistent", HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)),  s);

			return l;
		}
		unsafe public void GetObject(H_InfillTypeDefinitionChoice8* expr, HMerge.Base.ICompositeNode node)
		{
			HN_VariableChoice8Expression_Mapper ChoiceArticle_Mapper = new HN_VariableChoice8Expression_Mapper();

			ChoiceArticle_Mapper.GetObject(PermanentExtension.yesno(expr), (ICompositeNode)node.FindNode("YesNo"));
			// The class id is cast to byte, so 256 would be stored as 0.
			PermanentExtension.IsPersistent(PermanentExtension.ispersistent(expr), (byte)node.FindNode("IsPersistent").ContainedObjectClassId);
		}

	}



}
