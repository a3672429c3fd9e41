/*
 * Maps a native remove-edges command to a single composite of edge numbers and back again. The
 * whole list is handled by the modify-id list mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_RemoveEdges_Mapper
    {
        public HN_RemoveEdges_Mapper()
        { }

        unsafe public INode[] GetComposite(H_RemoveEdges* expr, string key)
        {
            INode[] expressionlist = new INode[1];
            {
                HN_ModifyIdExpressionList_Mapper mmap = new HN_ModifyIdExpressionList_Mapper();
                // The key is used as given with "EdgeNumbers" appended, and that is also the name
                // GetObject looks up.
                expressionlist[0] = new CompositeNode(key + "EdgeNumbers", "Edge numbers", mmap.GetComposite((H_ModifyIdExpressionList*)HNative.H_RemoveEdges_get_e2(expr), key + "EdgeNumbers"));
            }
            return expressionlist;
        }

        unsafe public void GetObject(H_RemoveEdges* expr, ICompositeNode node)
        {
            HN_ModifyIdExpressionList_Mapper mmap = new HN_ModifyIdExpressionList_Mapper();
            mmap.GetObject((H_ModifyIdExpressionList*)HNative.H_RemoveEdges_get_e2(expr), (ICompositeNode)node.FindNode("EdgeNumbers"));
        }
    }
}
