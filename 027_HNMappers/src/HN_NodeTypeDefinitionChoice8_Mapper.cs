// HN_NodeTypeDefinitionChoice8_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeDefinitionChoice8 record to a YesNo composite and an IsPersistent leaf,
    /// and passes both back.
    /// </summary>
    public class HN_NodeTypeDefinitionChoice8_Mapper
	{
		public HN_NodeTypeDefinitionChoice8_Mapper()
		{
		}
        /// <summary>
        /// Both keys are the caller's key, the mapper name and a suffix; the YesNo child subtree is
        /// built under that same composite key.
        /// </summary>
        public unsafe INode[] GetComposite(H_NodeTypeDefinitionChoice8* expr, string key)
        {
			INode[] nodes = new INode[2];
			string text = null;
			HN_VariableChoice8Expression_Mapper hn_VariableChoice8Expression_Mapper = new HN_VariableChoice8Expression_Mapper();
			nodes[0] = new CompositeNode(key + "HN_NodeTypeDefinitionChoice8_Mapper" + "YesNo", "Yes//No", hn_VariableChoice8Expression_Mapper.GetComposite(H.gar(expr), key + "HN_NodeTypeDefinitionChoice8_Mapper" + "YesNo"));

			// Only a value of exactly 1 shows "True".
			if (H.ect(H.gaq(expr)) == 1)
			{
				text =  "True";
			}
			else
			{
				text = "False";
			}
			nodes[1] = new LeafNode(key + "HN_NodeTypeDefinitionChoice8_Mapper" + "IsPersistent", "Is persistent", H.ect(H.gaq(expr)), text);
			return nodes;
		}
        /// <summary>
        /// Looks up the nodes by the suffixes YesNo and IsPersistent that GetComposite used.
        /// </summary>
        public unsafe void GetObject(H_NodeTypeDefinitionChoice8* expr, ICompositeNode node)
        {
			HN_VariableChoice8Expression_Mapper hn_VariableChoice8Expression_Mapper = new HN_VariableChoice8Expression_Mapper();
			hn_VariableChoice8Expression_Mapper.GetObject(H.gar(expr), (ICompositeNode)node.FindNode("YesNo"));
			H.ech(H.gaq(expr), (byte)node.FindNode("IsPersistent").ContainedObjectClassId);
		}
	}
}
