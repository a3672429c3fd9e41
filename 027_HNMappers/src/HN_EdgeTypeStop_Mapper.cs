/*
 * Represents a stop command as a single text leaf whose label and value are the same fixed string.
 * No field of the structure is read, and GetObject writes nothing back.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeStop_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeStop* expr, string key)
        {
            INode[] nodes = new INode[1];
            string stopCommand = "Stop command";
            nodes[0] = new LeafNode(key + "HN_EdgeTypeStop_Mapper", stopCommand, stopCommand);
            return nodes;
        }

        public unsafe void GetObject(H_EdgeTypeStop* expr, ICompositeNode node)
        {
            //Nothing to do here
        }
    }

}
