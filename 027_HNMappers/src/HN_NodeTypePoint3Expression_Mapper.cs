using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypePoint3Expression class mapper
    /// </summary>
    public class HN_NodeTypePoint3Expression_Mapper
    {
        /// <summary>
        /// The nodes of the record's own node point class, under one composite that keeps the record's address.
        /// </summary>
        public unsafe INode GetComposite(H_NodeTypePoint3Expression* expr, string key)
        {
            string mapperKey = key + "HN_NodeTypePoint3Expression_Mapper";
            System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>(Module1.ToNodesOfClass(expr, null, mapperKey));
            return new CompositeNode(mapperKey, "Node point", new IntPtr(expr), nodes.ToArray());
        }

        /// <summary>
        /// The record given by its address.
        /// </summary>
        public unsafe INode GetComposite(long expr, string key)
        {
            return GetComposite((H_NodeTypePoint3Expression*)expr, key);
        }

        public unsafe void GetObject(H_NodeTypePoint3Expression* expr, ICompositeNode node)
        {
            Module1.ToObjectOfClass(expr, null, node);
        }

        public unsafe void GetObject(long expr, ICompositeNode node)
        {
            GetObject((H_NodeTypePoint3Expression*)expr, node);
        }

        /// <summary>
        /// The record's vtable pointer, its first 8 bytes: it tells the record's class.
        /// </summary>
        public static unsafe long GetVTablePtr(H_NodeTypePoint3Expression* expr)
        {
            return *(long*)expr;
        }
    }
}
