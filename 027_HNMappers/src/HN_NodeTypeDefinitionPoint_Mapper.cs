// HN_NodeTypeDefinitionPoint_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeDefinitionPoint record to a Name leaf and a Point composite that wraps one
    /// child from HN_NodeTypePoint3Expression_Mapper.
    /// </summary>
    public class HN_NodeTypeDefinitionPoint_Mapper
	{
		public HN_NodeTypeDefinitionPoint_Mapper()
		{
		}

        public unsafe INode[] GetComposite(H_NodeTypeDefinitionPoint* expr, string key)
        {
			INode[] nodes = new INode[2];
			INode[] pointChildren;
			string text;
			H_NodeTypePoint3Expression** pointField;
			HN_NodeTypePoint3Expression_Mapper hn_NodeTypePoint3Expression_Mapper;
			hn_NodeTypePoint3Expression_Mapper = new HN_NodeTypePoint3Expression_Mapper();
			text = null;
			text = "Name";

			nodes[0] = new LeafNode(key + typeof(HN_NodeTypeDefinitionPoint_Mapper).Name + text, text, new string(H.dxt(H.gaz(expr))));
			pointChildren = new INode[1];
			// H.gbb yields the address of a pointer; its contents are read as a long and passed to
			// the child mapper as the point's address.
			pointField = H.gbb(expr);
			pointChildren[0] = hn_NodeTypePoint3Expression_Mapper.GetComposite(*(long*)pointField, key + typeof(HN_NodeTypeDefinitionPoint_Mapper).Name + "node_point");
			nodes[1] = new CompositeNode(key + typeof(HN_NodeTypeDefinitionPoint_Mapper).Name + "node_point", "Point", pointChildren);
			return nodes;
		}
	}
}
