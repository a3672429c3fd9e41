// HN_NodeTypeStop1_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an H_NodeTypeStop1 record to one fixed leaf.
    /// </summary>
    public class HN_NodeTypeStop1_Mapper
	{
		public HN_NodeTypeStop1_Mapper()
		{
		}
        public unsafe INode[] GetComposite(H_NodeTypeStop1* expr, string key)
        {
			INode[] nodes = new INode[1];
			string text = null;

			text = "Stop command1";
			// The record is not read. Label and text are both "Stop command1", and the key has no
			// suffix.
			nodes[0] = new LeafNode(key + typeof(HN_NodeTypeStop1_Mapper).Name, text, text);
			return nodes;
		}
		public unsafe void GetObject(H_NodeTypeStop1* expr, ICompositeNode node)
		{
		}
	}
}
