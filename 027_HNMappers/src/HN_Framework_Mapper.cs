using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a framework reference by its id.
    /// </summary>
    unsafe public class HN_Framework_Mapper
    {
        public HN_Framework_Mapper() { }
        
        public INode[] GetComposite(H_Framework* expr, string key)
        {
            INode[] ex = new INode[1];
            // The framework is referred to by its id, which keeps its address.
            ex[0] = new LeafNode(key + ".Id", "Id", (object)Module1.edg(expr->Id()).ToString(), new IntPtr(expr->Id()));
            return ex;
        }
    }
}
