/*
 * Represents a nil edge-type command as a single text leaf whose label and value are the same
 * fixed string. No field of the structure is read, and GetObject writes nothing back.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeNilCommand_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeNilCommand* expr, string key)
        {
            INode[] nodes = new INode[1];
            string nilCommand = "Nill command";
            nodes[0] = new LeafNode(key + "HN_EdgeTypeNilCommand_Mapper", nilCommand, nilCommand);
            return nodes;
        }

        public unsafe void GetObject(H_EdgeTypeNilCommand* expr, ICompositeNode node)
        {
            //Nothing to do here
        }
    }
}
