/*
 * Maps an infill-to-edge variable to four nodes: side, variable name, subtype and a nested
 * variable composite from HN_Variable_Mapper. There is no write-back here.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillToEdgeVariable
	//************************************************

	public class HN_InfillToEdgeVariable_Mapper
	{
		public HN_InfillToEdgeVariable_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillToEdgeVariable* expr, string key)
		{
			INode[] l =  new INode[4];
			string s;

			HN_Variable_Mapper Variable_Mapper = new HN_Variable_Mapper();

			// A side of 0 shows as "Left" and any other value, such as 1 or 3, shows as "Right";
			// the leaf still keeps the raw number.
			if (PermanentExtension.side(expr) == 0)
				s = "Left";
			else
				s = "Right";

			l[0] =  new LeafNode(key + "HN_InfillToEdgeVariable_Mapper" + "side", "Side", PermanentExtension.side(expr), s);
			l[1] =  new LeafNode(key + "HN_InfillToEdgeVariable_Mapper" + "VariableName", "Infill variable name", PermanentExtension.VariableName(expr));

			int subtype = PermanentExtension.subtype(expr);
			l[2] =  new LeafNode(key + "HN_InfillToEdgeVariable_Mapper" + "subtype", "Sybtype", PermanentExtension.subtype(expr), subtype.ToString());

			s = "Variable";
			// The key prefix for the nested mapper is built from HN_EdgeToNodeVariable_Mapper and
			// var, not from this mapper's name.
			l[3] =  new CompositeNode(key + "HN_InfillToEdgeVariable_Mapper" + s,s, Variable_Mapper.GetComposite(PermanentExtension.variable(expr) ,key + "HN_EdgeToNodeVariable_Mapper" + "var"));

			return l;
		}
	}
}
