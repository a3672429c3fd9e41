/*
 * Maps the nil command to a single leaf whose name is key + HN_NodeTypeNilCommand_Mapper and whose
 * text and value are both "Nill command". GetObject leaves the record untouched.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeNilCommand class mapper
    /// </summary>
    public class HN_NodeTypeNilCommand_Mapper
    {
        public unsafe INode[] GetComposite(H_NodeTypeNilCommand* expr, String key)
        {
            String nodeName, nodeText;
            INode[] nodes = new INode[1];
            nodeName = "Nill command";
            nodeText = nodeName;
            nodes[0] = new LeafNode(key + "HN_NodeTypeNilCommand_Mapper", nodeText, nodeText);
            return nodes;
        }
        public unsafe void GetObject(H_NodeTypeNilCommand* expr, ICompositeNode node)
        {
        }
    }
}
