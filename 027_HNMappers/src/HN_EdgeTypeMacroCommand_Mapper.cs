/*
 * Maps an edge-type macro command to two nodes: the nummer field as a composite built by
 * HN_DbTypeIdExpression_Mapper, and the comment as a text leaf. Nothing is written back.
 */
using System.Windows.Forms;
using HMerge.Base;


namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeMacroCommand
	//************************************************

	public class HN_EdgeTypeMacroCommand_Mapper
	{
		public HN_EdgeTypeMacroCommand_Mapper()
		{
		}


		unsafe public INode[] GetComposite(H_EdgeTypeMacroCommand* expr, string key)
		{
			INode[] l =  new INode[2];

			string s;

			HN_DbTypeIdExpression_Mapper Latest_Version_Mapper = new HN_DbTypeIdExpression_Mapper();
			// The nested mapper gets the same key ending in nummer as this composite, so their
			// keys share that prefix.
			l[0] = new CompositeNode(key + "HN_EdgeTypeMacroCommand_Mapper" + "nummer", "Nummer", Latest_Version_Mapper.GetComposite(PermanentExtension.nummer(expr), key + "HN_EdgeTypeMacroCommand_Mapper" + "nummer"));
			s = "Comment";
			l[1] =  new LeafNode(key + "HN_EdgeTypeMacroCommand_Mapper" + s, s, HMerge.PermanentExtension.comment(expr));

			return l;
		}
	}
}
