/*
 * Maps the stop command to a single leaf whose name is key + HN_NodeTypeStop_Mapper and whose text
 * and value are both "Stop command". GetObject leaves the record untouched.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeStop class mapper
    /// </summary>
    public class HN_NodeTypeStop_Mapper
    {
        public unsafe INode[] GetComposite(H_NodeTypeStop* expr, String key)
        {
            String nodeName, nodeText;
            INode[] nodes = new INode[1];
            nodeName = "Stop command";
            nodeText = nodeName;
            nodes[0] = new LeafNode(key + "HN_NodeTypeStop_Mapper", nodeText, nodeText);
            return nodes;
        }
        public unsafe void GetObject(H_NodeTypeStop* expr, ICompositeNode node)
        {
        }
    }
}
