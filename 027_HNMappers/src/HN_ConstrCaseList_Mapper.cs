using System;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a list of construction cases, one composite per case.
    /// </summary>
    public class HN_ConstrCaseList_Mapper
    {
        public unsafe INode GetComposite(H_ConstrCaseList* expr, string key)
        {
            return new CompositeNode(key + "HN_ConstrCaseList_Mapper", "Construction cases", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_ConstrCase), key + "HN_ConstrCaseList_Mapper", "Case"));
        }
    }
}
