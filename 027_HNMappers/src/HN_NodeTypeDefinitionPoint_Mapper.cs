// HN_NodeTypeDefinitionPoint_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a point definition to a name leaf and a composite holding the point expression.
    /// </summary>
    public class HN_NodeTypeDefinitionPoint_Mapper
	{
		public HN_NodeTypeDefinitionPoint_Mapper()
		{
		}

        public unsafe INode[] GetComposite(H_NodeTypeDefinitionPoint* expr, string key)
        {
			INode[] array = new INode[2];
			INode[] array2;
			string text;
			H_NodeTypePoint3Expression** ptr;
			HN_NodeTypePoint3Expression_Mapper hn_NodeTypePoint3Expression_Mapper;
			hn_NodeTypePoint3Expression_Mapper = new HN_NodeTypePoint3Expression_Mapper();
			text = null;
			text = "Name";

			array[0] = new LeafNode(key + typeof(HN_NodeTypeDefinitionPoint_Mapper).Name + text, text, new string(H.dxt(H.gaz(expr))));
			array2 = new INode[1];
			ptr = H.gbb(expr);
			// The field is read as a raw 64-bit address and handed on to the point mapper.
			array2[0] = hn_NodeTypePoint3Expression_Mapper.GetComposite(*(long*)ptr, key + typeof(HN_NodeTypeDefinitionPoint_Mapper).Name + "node_point");
			array[1] = new CompositeNode(key + typeof(HN_NodeTypeDefinitionPoint_Mapper).Name + "node_point", "Point", array2);
			return array;
		}
	}
}
