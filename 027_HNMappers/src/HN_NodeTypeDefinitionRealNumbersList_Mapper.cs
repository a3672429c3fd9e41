// HN_NodeTypeDefinitionRealNumbersList_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeDefinitionRealNumbersList record to three nodes: the list node, a Name
    /// leaf and an IsPersistent leaf.
    /// </summary>
    public class HN_NodeTypeDefinitionRealNumbersList_Mapper
	{
		public HN_NodeTypeDefinitionRealNumbersList_Mapper()
		{
		}
        public unsafe INode[] GetComposite(H_NodeTypeDefinitionRealNumbersList* expr, string key)
        {
			INode[] nodes = new INode[3];
			string text = null;
			HN_DblExpressionListSum_Mapper hn_DblExpressionListSum_Mapper = new HN_DblExpressionListSum_Mapper();
			// The list node comes straight from HN_DblExpressionListSum_Mapper without a wrapping
			// composite and sits first in the array.
			nodes[0] = hn_DblExpressionListSum_Mapper.GetComposite(H.etq(H.gca(expr)), key + "HN_NodeTypeDefinitionRealNumbersList_Mapper" + "list");
			nodes[1] = new LeafNode(key + "HN_NodeTypeDefinitionRealNumbersList_Mapper" + "name", "Name", new string(H.dxt(H.gcb(expr))));
			// Only exactly 1 shows "True".
			if (H.ect(H.gbz(expr)) == 1)
			{
				text = "True";
			}
			else
			{
				text = "False";
			}

			nodes[2] = new LeafNode(key + "HN_NodeTypeDefinitionRealNumbersList_Mapper" + "IsPersistent", "Is persistent", H.ect(H.gbz(expr)), text);
			return nodes;
		}
	}
}
