using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeStraightLine3Expression class mapper
    /// </summary>
    public class HN_NodeTypeStraightLine3Expression_Mapper
    {
        /// <summary>
        /// The nodes of the record's own node line class, under one composite that keeps the record's address.
        /// </summary>
        public unsafe INode GetComposite(H_NodeTypeStraightLine3Expression* expr, string key)
        {
            string mapperKey = key + "HN_NodeTypeStraightLine3Expression_Mapper";
            System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>(Module1.ToNodesOfClass(expr, null, mapperKey));
            return new CompositeNode(mapperKey, "Node line", new IntPtr(expr), nodes.ToArray());
        }

        /// <summary>
        /// The record given by its address.
        /// </summary>
        public unsafe INode GetComposite(long expr, string key)
        {
            return GetComposite((H_NodeTypeStraightLine3Expression*)expr, key);
        }

        public unsafe void GetObject(H_NodeTypeStraightLine3Expression* expr, ICompositeNode node)
        {
            Module1.ToObjectOfClass(expr, null, node);
        }

        public unsafe void GetObject(long expr, ICompositeNode node)
        {
            GetObject((H_NodeTypeStraightLine3Expression*)expr, node);
        }

        /// <summary>
        /// The record's vtable pointer, its first 8 bytes: it tells the record's class.
        /// </summary>
        public static unsafe long GetVTablePtr(H_NodeTypeStraightLine3Expression* expr)
        {
            return *(long*)expr;
        }
    }
}
