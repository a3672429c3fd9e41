/*
 * Builds a "Solar factor" composite of ten leaves for a solar factor record: PSI, UG, their
 * selected indexes, TI, G, Alpha PS and its selected index, the glazing type and the configuration
 * flags. Values go into the leaves as they are, and the indexes are shown as decimal text.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_SolarFactorUw_Mapper
	{
		public HN_SolarFactorUw_Mapper()
		{
		}

		public unsafe ICompositeNode GetComposite(H_SolarFactorUw* expr, String key)
		{
			// For key "K", every leaf key starts with "K.SolarFactor.", for example
			// "K.SolarFactor.PSI".
			key = key + ".SolarFactor.";

			INode[]	 nodes;
			
			INode[] locationNodes = new INode[0];
			ICompositeNode location = new CompositeNode(key, "Solar factor", locationNodes);

			nodes = new INode[10]; 
			fixed_glazing_article* ttt;

			String key2;
			Int32 AA;
			String key3;
			String key4;
			String key5;
			UInt16 key11;

			// Parameter:DOUBLE
			// Node: LeafNode
			key3 = "PSI";
			nodes[0] = new LeafNode(key + key3, key3, expr->PSI);

			// Parameter:DOUBLE
			// Node: LeafNode
			key4 = "UG";
			nodes[1] = new LeafNode(key + key4, key4, expr->UG);

			// Parameter:unsigned short int
			// Node: LeafNode
			Int32 UgSel = expr->UgSelIndex;
			nodes[2] = new LeafNode(key + "UgSIndex", "UG selected index", UgSel.ToString());
		
			// Parameter:unsigned short int
			// Node: LeafNode
			Int32 PsiSel = expr->PsiSelIndex;
			nodes[3] = new LeafNode(key + "PsiSelIndex", "PSI selected index", PsiSel.ToString());

			key5 = "TI";
			nodes[4] = new LeafNode(key + key5, key5, expr->TI);
			
			// Parameter:DOUBLE
			// Node: LeafNode
			key5 = "G";
			nodes[5] = new LeafNode(key + key5, key5, expr->G);

			// Parameter:DOUBLE
			// Node: LeafNode
			nodes[6] = new LeafNode(key + "AlphaPS", "Alpha PS", expr->AlphaPS);

			// Parameter:unsigned short int
			// Node: LeafNode
			key2 = "AlphaPsSelIndex";

			UInt16 AlphaPsSelIndex = expr->AlphaPsSelIndex;
			nodes[7] = new LeafNode(key + key2, "Alpha selected index", AlphaPsSelIndex.ToString());
			

			// Both FixedGlazingArticlePtr and ConfigPtr are dereferenced, so neither may be null.
			ttt = expr->FixedGlazingArticlePtr;
			AA = (Int32)(*ttt);
			// The glazing type leaf keeps the article value as an int and shows it as decimal
			// text.
			nodes[8] = new LeafNode(key + "GlazingType", "Glazing type", (int)*ttt, AA.ToString());



			// Parameter:unsigned short int
			// Node: LeafNode
			key5 = "Flags";

			key11 = expr->ConfigPtr->Flags;
			nodes[9] = new LeafNode(key + key5, key5, expr->ConfigPtr->Flags, key11.ToString());

   

			// The returned composite holds the ten leaves and uses the same key and label as
			// location above.
			return new  CompositeNode(key, "Solar factor", nodes);
		}
	}
}
