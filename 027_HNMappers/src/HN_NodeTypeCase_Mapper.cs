/*
 * Builds two nodes for an H_NodeTypeCase record: a Comment leaf copied up to its terminating null,
 * and the case list node exactly as HN_NodeCaseList_Mapper returns it.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_NodeTypeCase_Mapper
	{
		public HN_NodeTypeCase_Mapper()
		{
		}
        public unsafe INode[] GetComposite(H_NodeTypeCase* expr, string key)
        {
			INode[] nodes = new INode[2];

			string text = null;
			HN_NodeCaseList_Mapper hn_NodeCaseList_Mapper = new HN_NodeCaseList_Mapper();
				text = "Comment";
				nodes[0] = new LeafNode(key + "HN_NodeTypeCase_Mapper" + text, text, new string(H.dxt(H.gde(expr))));
				nodes[1] = hn_NodeCaseList_Mapper.GetComposite(H.gdf(expr), key + "HN_NodeTypeCase_Mapper" + "cases");
			return nodes;
		}
    }
}
