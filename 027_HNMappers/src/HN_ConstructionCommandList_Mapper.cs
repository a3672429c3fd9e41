using System;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a list of commands, one composite per command.
    /// </summary>
    public class HN_ConstructionCommandList_Mapper
    {
        public unsafe INode GetComposite(H_ConstructionCommandList* expr, string key)
        {
            return new CompositeNode(key + "HN_ConstructionCommandList_Mapper", "Commands", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_ConstructionCommand), key + "HN_ConstructionCommandList_Mapper", "Command"));
        }
    }
}
