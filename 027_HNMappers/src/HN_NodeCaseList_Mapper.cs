/*
 * Wraps a node case list as one composite named key + HN_NodeCaseList_Mapper. The composite keeps
 * the list's address and has one child per entry, built by Module1.ListToNodes as H_NodeCase items
 * labelled Case.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeCaseList class mapper
    /// </summary>
    public class HN_NodeCaseList_Mapper
    {
        public unsafe INode GetComposite(H_NodeCaseList* expr, string key)
        {
            return new CompositeNode(key + "HN_NodeCaseList_Mapper", "Node cases", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_NodeCase), key + "HN_NodeCaseList_Mapper", "Case"));
        }
    }
}
