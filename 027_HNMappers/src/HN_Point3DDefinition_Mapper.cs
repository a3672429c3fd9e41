using HMerge.Base;
using System;
using GenericHost;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a point through the mapper of its own class.
    /// </summary>
    unsafe public class HN_Point3DDefinition_Mapper
    {
        public HN_Point3DDefinition_Mapper() { }
        
        /// <summary>
        /// The nodes of the record's own point class, under one composite that keeps the record's address.
        /// </summary>
        public unsafe INode GetComposite(H_Point3DDefinition* expr, string key)
        {
            string mapperKey = key + "HN_Point3DDefinition_Mapper";
            System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>(Module1.ToNodesOfClass(expr, null, mapperKey));
            return new CompositeNode(mapperKey, "Point", new IntPtr(expr), nodes.ToArray());
        }

        /// <summary>
        /// The record given by its address.
        /// </summary>
        public unsafe INode GetComposite(long expr, string key)
        {
            return GetComposite((H_Point3DDefinition*)expr, key);
        }

        public unsafe void GetObject(H_Point3DDefinition* expr, ICompositeNode node)
        {
            Module1.ToObjectOfClass(expr, null, node);
        }

        public unsafe void GetObject(long expr, ICompositeNode node)
        {
            GetObject((H_Point3DDefinition*)expr, node);
        }

        /// <summary>
        /// The record's vtable pointer, its first 8 bytes: it tells the record's class.
        /// </summary>
        public static unsafe long GetVTablePtr(H_Point3DDefinition* expr)
        {
            return *(long*)expr;
        }

        /// <summary>
        /// Makes the point field hold a copy of the merged point.
        /// </summary>
        public static unsafe void SetObjectPointer(H_Point3DDefinition* target, H_Point3DDefinition* source)
        {
            HNative.H_Point3DDefinitionHolder_set(target, HNative.H_Point3DDefinition_copy(source));
        }
    }
}
