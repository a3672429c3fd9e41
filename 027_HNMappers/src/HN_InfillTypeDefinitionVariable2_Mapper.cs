/*
 * Builds five nodes for a variable definition: its name, article number, variable code, default
 * value and persistence flag. The article number and the default value are nested composites
 * filled by their own mappers; the others are leaves.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeDefinitionVariable2_Mapper
	{
		public HN_InfillTypeDefinitionVariable2_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_InfillTypeDefinitionVariable2* expr, String key)
		{
			INode[] nodes = new INode[5];

			HN_ArticleExpression_Mapper hN_ArticleExpression_Mapper = new HN_ArticleExpression_Mapper();
			HN_Value_Mapper hN_Value_Mapper = new HN_Value_Mapper();

			String key1;
			String key2;
			String key3;
			String key4;

			int IsPers;

			
			

			// Parameter:H_String*
			// Node: LeafNode
			key2 = "Name";

			nodes[0] = new LeafNode(key + "HN_InfillTypeDefinitionVariable2_Mapper" + key2, key2, new string(expr->Name));

						

			// Parameter:H_ArticleExpression*
			// Node: CompositeNode
			key1 = "number";
						
			// The article expression is mapped through a static GetComposite called on the
			// HN_ArticleExpression_Mapper type, not on the instance created above.
			nodes[1] = new CompositeNode(key + "HN_InfillTypeDefinitionVariable2_Mapper" + key1,
				"Article number",
				HN_ArticleExpression_Mapper.GetComposite(expr->ArticleExpression, key + "HN_InfillTypeDefinitionVariable2_Mapper" + key1));




			// Parameter:unsigned char*
			// Node: LeafNode
			key3 = "VarCode";

			// The leaf keeps the code as its value and its decimal text as its label.
			nodes[2] = new LeafNode(key + "HN_InfillTypeDefinitionVariable2_Mapper" + key3, "Variable code", expr->VariableCode, expr->VariableCode.ToString());

			



			// Parameter:H_Value*
			// Node: CompositeNode
			key4 = "Default";

			nodes[3] = new CompositeNode(key + "HN_InfillTypeDefinitionVariable2_Mapper" + key4, key4,
				hN_Value_Mapper.GetComposite(expr->VariableDefaultExpression, key + "HN_InfillTypeDefinitionVariable2_Mapper" + "Default"));
				

			// Parameter:unsigned char
			// Node: LeafNode
			IsPers = expr->IsPersistent;
			// key1 is reused here; its earlier value was already used for the article node.
			key1 = "IsPersistent";

			String name;
			if (IsPers == 1)
			{
				name = "True";
			}
			else
			{
				name = "False";
			}
			nodes[4] = new LeafNode(key + "HN_InfillTypeDefinitionVariable2_Mapper" + key1, "Is persistent", IsPers, name);

			return nodes;
		}

	}
}
