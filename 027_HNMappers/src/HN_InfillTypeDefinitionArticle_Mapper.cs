/*
 * Maps an infill-type article definition to a Name composite from
 * HN_VariableArticleExpression_Mapper and a persistence leaf. GetObject writes both back, looking
 * the nodes up by the key endings IsPersistent and Name.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeDefinitionArticle
	//************************************************

	public class HN_InfillTypeDefinitionArticle_Mapper
	{
		public HN_InfillTypeDefinitionArticle_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillTypeDefinitionArticle* expr, string key)
		{
			INode[] l =  new INode[2];
			string s;

			HN_VariableArticleExpression_Mapper Name_Mapper = new HN_VariableArticleExpression_Mapper();

			s = "Name";
			l[0] =  new CompositeNode(key + "HN_InfillTypeDefinitionArticle_Mapper" + s, s, (Name_Mapper.GetComposite(PermanentExtension.name(expr), key + "HN_InfillTypeDefinitionArticle_Mapper" + "Name")));


			// Only a stored 1 reads as "True"; any other value, 0 or 2 alike, shows "False", and
			// the leaf keeps the raw number.
			if (HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)) == 1)
				s = "True";
			else
				s = "False";

			l[1] =  new LeafNode(key + "HN_InfillTypeDefinitionArticle_Mapper" + "IsPersistent", "Is persistent", HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)),  s);


			return l;
		}
		unsafe public void GetObject(H_InfillTypeDefinitionArticle* expr, HMerge.Base.ICompositeNode node)
		{
			HN_VariableArticleExpression_Mapper Name_Mapper = new HN_VariableArticleExpression_Mapper();
			// Persistence is restored first and narrowed to a byte, so a class id of 257 would be
			// stored as 1.
			PermanentExtension.IsPersistent(PermanentExtension.ispersistent(expr), (byte)node.FindNode("IsPersistent").ContainedObjectClassId);

			Name_Mapper.GetObject(PermanentExtension.name(expr), (ICompositeNode)node.FindNode("Name"));
		}
	}
}
