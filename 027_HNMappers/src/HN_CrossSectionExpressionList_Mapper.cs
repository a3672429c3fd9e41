/*
 * Wraps the native cross section list in one composite that keeps the list's address. Its children
 * are the nodes Module1.ListToNodes builds, each labeled "Section".
 */
using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a list of cross sections, one composite per section.
    /// </summary>
    unsafe public class HN_CrossSectionExpressionList_Mapper
    {
        public HN_CrossSectionExpressionList_Mapper() { }

        public unsafe INode GetComposite(H_CrossSectionExpressionList* expr, string key)
        {
            return new CompositeNode(key + "HN_CrossSectionExpressionList_Mapper", "Cross sections", new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_CrossSectionExpression), key + "HN_CrossSectionExpressionList_Mapper", "Section"));
        }
    }
}
