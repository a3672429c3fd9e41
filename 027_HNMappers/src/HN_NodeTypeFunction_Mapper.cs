// HN_NodeTypeFunction_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeFunction record to four nodes: condition, comments, name and command list.
    /// </summary>
    public class HN_NodeTypeFunction_Mapper
	{
		public HN_NodeTypeFunction_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_NodeTypeFunction* expr, string key)
		{

			INode[] nodes = new INode[4];
			string text = null;
			HN_Int32Expression_Mapper hn_Int32Expression_Mapper = new HN_Int32Expression_Mapper();
			HN_NodeTypeCommandList_Mapper hn_NodeTypeCommandList_Mapper = new HN_NodeTypeCommandList_Mapper();

			text = "Condition";
			nodes[0] = new CompositeNode(key + "HN_NodeTypeFunction_Mapper" + text, text, hn_Int32Expression_Mapper.GetComposite(H.gci(expr), key + "HN_NodeTypeFunction_Mapper" + "Condition"));
			// Comments and name are copied up to their terminating null. The comments leaf's key
			// ends in "Commentary", while its label is "Comments".
			nodes[1] = new LeafNode(key + "HN_NodeTypeFunction_Mapper" + "Commentary", "Comments", new string(H.dxt(H.gcj(expr))));

			text = "Name";
			nodes[2] = new LeafNode( key + "HN_NodeTypeFunction_Mapper" + text, text, new string(H.dxt(H.gck(expr))));
			// The command list node is returned as HN_NodeTypeCommandList_Mapper built it, without
			// a wrapping composite.
			nodes[3] = hn_NodeTypeCommandList_Mapper.GetComposite(H.gcl(expr), key + "HN_NodeTypeFunction_Mapper" + "commands_list");
			return nodes;
		}
	}
}
