using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeCommandList class mapper
    /// </summary>
    public class HN_NodeTypeCommandList_Mapper
    {
        public unsafe INode GetComposite(H_NodeTypeCommandList* expr, string key)
        {
            return new CompositeNode(key + "HN_NodeTypeCommandList_Mapper.commands", "Node type commands", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_NodeTypeCommand), key + "HN_NodeTypeCommandList_Mapper.commands", "Command"));
        }

        /// <summary>
        /// The list takes a copy of each merged command.
        /// </summary>
        public unsafe void GetObject(H_NodeTypeCommandList* expr, ICompositeNode node)
        {
            Module1.ListToObject((H_List*)expr, typeof(H_NodeTypeCommand), node);
        }
    }
}
