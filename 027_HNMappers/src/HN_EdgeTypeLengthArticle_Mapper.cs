/*
 * Maps an edge-type length article to twelve nodes. Nested composites cover the condition, article
 * number, quantity, length and both ends. Leaves cover surface finish, round-off, two part codes,
 * the surrounding value and the abstracted text. Only the read direction exists here, and one
 * double-expression mapper serves both quantity and length while one article-end mapper serves
 * both ends, each call with its own key prefix.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeLengthArticle
	//************************************************

	public class HN_EdgeTypeLengthArticle_Mapper
	{
		public HN_EdgeTypeLengthArticle_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_EdgeTypeLengthArticle* expr, string key)
		{
			INode[] l =  new INode[12];

			//Condition
			HN_Int32Expression_Mapper Condition_Mapper = new HN_Int32Expression_Mapper();
			HN_ArticleExpression_Mapper ArtNumber_Mapper = new HN_ArticleExpression_Mapper();
			HN_DblExpression_Mapper Length_Mapper = new HN_DblExpression_Mapper();
			HN_ArticleEndExpression_Mapper Endleft_Mapper = new HN_ArticleEndExpression_Mapper();

			l[0] = new CompositeNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "condition1", "Condition", (Condition_Mapper.GetComposite(PermanentExtension.condition(expr), key + "HN_EdgeTypeLengthArticle_Mapper" + "condition1")));
			// The article number goes through the static GetComposite of
			// HN_ArticleExpression_Mapper rather than through an instance.
			l[1] = new CompositeNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "artnumber", "Article number", (HN_ArticleExpression_Mapper.GetComposite(PermanentExtension.article(expr), key + "HN_EdgeTypeLengthArticle_Mapper" + "artnumber")));
			// The Quantity node is filled from the period field.
			l[2] = new CompositeNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "quantity", "Quantity", (Length_Mapper.GetComposite(PermanentExtension.period(expr), key + "HN_EdgeTypeLengthArticle_Mapper" + "quantity")));

			// Surface finish sits inside the applicability part of the entity and is shown as
			// decimal text.
			int surfaceFinish = HMerge.PermanentExtension.surfacefinish(PermanentExtension.applicability(expr));
			l[3] = new LeafNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "surface_finish", "Surface finish", HMerge.PermanentExtension.surfacefinish(PermanentExtension.applicability(expr)), surfaceFinish.ToString());

			string aBool;

			// Any nonzero round-off counts as set, so 0 gives "False" while 1 or 5 both give
			// "True", and the leaf keeps only this text.
			if (PermanentExtension.roundoff(expr) == 0)
				aBool = "False";
			else
				aBool = "True";

			l[4] = new LeafNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "round_off", "Round off", aBool);
			l[5] = new CompositeNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "length4", "Length", (Length_Mapper.GetComposite(PermanentExtension.length(expr), key + "HN_EdgeTypeLengthArticle_Mapper" + "length4")));
			l[6] = new CompositeNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "left1", "Left", (Endleft_Mapper.GetComposite(PermanentExtension.leftrface(expr), key + "HN_EdgeTypeLengthArticle_Mapper" + "left1")));
			l[7] = new CompositeNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "right1", "Right", (Endleft_Mapper.GetComposite(PermanentExtension.rightrface(expr), key + "HN_EdgeTypeLengthArticle_Mapper" + "right1")));

			// Part codes are read as single bytes, so they show values from 0 to 255.
			byte* pc = (byte*)HMerge.PermanentExtension.partCode1(HMerge.PermanentExtension.partcodes(expr));

			l[8] =  new LeafNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "Code1", "Edge part code 1", *pc, (*pc).ToString());

			pc = (byte*)HMerge.PermanentExtension.partCode2(HMerge.PermanentExtension.partcodes(expr));

			l[9] =  new LeafNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "Code2", "Edge part code 2", *pc, (*pc).ToString());

			// The surrounding value is read through an int pointer and shown as decimal text.
			int* pInt = (int*)HMerge.PermanentExtension.isurrounding(expr);

			l[10] =  new LeafNode(key + "HN_EdgeTypeLengthArticle_Mapper" + "ISurrounding", "Surface finish", *pInt, (*pInt).ToString());

			l[11] =  new LeafNode(key + "HN_EdgeTypeLengthArticle_Mapper" +  "AbstractedText", "Abstracted text", HMerge.PermanentExtension.abstractedText(expr));


			return l;
		}

	}
}
