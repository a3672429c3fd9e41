// HN_NodeTypeDefinitionDatabaseTypeId_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeDefinitionDatabaseTypeId record to a DbTypId composite and an IsPersistent
    /// leaf, and passes both back in that same order.
    /// </summary>
    public class HN_NodeTypeDefinitionDatabaseTypeId_Mapper
	{
		public HN_NodeTypeDefinitionDatabaseTypeId_Mapper()
		{
		}
		public unsafe INode[] GetComposite(H_NodeTypeDefinitionDatabaseTypeId* expr, string key)
		{
			INode[] nodes;
			string text;
			HN_VariableDbTypIdExpression_Mapper hn_VariableDbTypIdExpression_Mapper;
			nodes = new INode[2];
			text = null;

			hn_VariableDbTypIdExpression_Mapper = new HN_VariableDbTypIdExpression_Mapper();
			// The composite wraps the nodes from HN_VariableDbTypIdExpression_Mapper under a key
			// ending in "DbTypId", the suffix GetObject searches for.
			nodes[0] = new CompositeNode(key + "HN_NodeTypeDefinitionDatabaseTypeId_Mapper" + "DbTypId", "Database Id", hn_VariableDbTypIdExpression_Mapper.GetComposite(H.ger(expr), key + "HN_NodeTypeDefinitionDatabaseTypeId_Mapper" + "DbTypId"));

			// Any value other than exactly 1 shows "False".
			if (H.ect(H.ges(expr)) == 1)
			{
				text = "True";
			}
			else
			{
				text = "False";
			}
			nodes[1] = new LeafNode(key + "HN_NodeTypeDefinitionDatabaseTypeId_Mapper" + "IsPersistent", "Is persistent", H.ect(H.ges(expr)), text);
			return nodes;
		}
		public unsafe void GetObject(H_NodeTypeDefinitionDatabaseTypeId* expr, ICompositeNode node)
		{
			HN_VariableDbTypIdExpression_Mapper hn_VariableDbTypIdExpression_Mapper = new HN_VariableDbTypIdExpression_Mapper();

			hn_VariableDbTypIdExpression_Mapper.GetObject(H.ger(expr), (ICompositeNode)(node.FindNode("DbTypId")));

			// The flag is the IsPersistent leaf's ContainedObjectClassId with an explicit byte
			// cast.
			byte isPersistent = (byte)node.FindNode("IsPersistent").ContainedObjectClassId;
			H.ech(H.ges(expr), isPersistent);

		}

	}
}
