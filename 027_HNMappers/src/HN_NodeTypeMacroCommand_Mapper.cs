// HN_NodeTypeMacroCommand_Mapper.cs

using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeMacroCommand record to a nummer composite and a Comment leaf.
    /// </summary>
    public class HN_NodeTypeMacroCommand_Mapper
	{
		public HN_NodeTypeMacroCommand_Mapper() 
		{
		}
		public unsafe INode[] GetComposite(H_NodeTypeMacroCommand* expr, string key)
		{
			INode[] nodes = new INode[2];

			string text = null;
			HN_DbTypeIdExpression_Mapper hn_DbTypeIdExpression_Mapper = new HN_DbTypeIdExpression_Mapper();
			// The nummer composite wraps HN_DbTypeIdExpression_Mapper output, and the comment is
			// copied up to its terminating null.
			nodes[0] = new CompositeNode(key + "HN_NodeTypeMacroCommand_Mapper" + "nummer", "Nummer", hn_DbTypeIdExpression_Mapper.GetComposite(H.gda(expr), key + "HN_NodeTypeMacroCommand_Mapper" + "nummer"));
			text = "Comment";
			nodes[1] = new LeafNode(key + "HN_NodeTypeMacroCommand_Mapper" + text, text, new string(H.dxt(H.gdb(expr))));

			return nodes;

		}
	}
}
