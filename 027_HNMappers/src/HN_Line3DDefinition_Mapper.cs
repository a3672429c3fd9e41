/*
 * Maps a line definition under one composite keyed by the record's address. A "base" composite
 * holding the flags byte comes first, followed by the nodes Module1.ToNodesOfClass produces for
 * the record. GetObject restores the flags from the "base" child first, then lets
 * Module1.ToObjectOfClass fill the rest. The long overloads take the record's address as a number
 * and cast it back to a pointer.
 */
using HMerge.Base;
using System;
using HN_Mappers;

namespace HN_Mappers
{
    public class HN_Line3DDefinition_Mapper
    {
        private static unsafe HMerge.Base.INode GetBase(H_Line3DDefinition* expr, string key)
        {
            HMerge.Base.INode[] index = new HMerge.Base.INode[1];
            byte nativevalue1 = *expr->MFlags();
            // The leaf carries the raw flags byte as its object and the same number as display
            // text, for example 4 and "4".
            index[0] = new HMerge.Base.LeafNode(key + "base" + "flags", "Flags", *expr->MFlags(), nativevalue1.ToString());
            return new HMerge.Base.CompositeNode(key + "base", "Base", index);
        }
        static unsafe void RetrieveBase(H_Line3DDefinition* expr, HMerge.Base.ICompositeNode node)
        {
            // The flags are read back from the leaf's ContainedObjectClassId and narrowed to a
            // byte.
            byte flags = (byte)node.FindNode("flags").ContainedObjectClassId;
            *expr->MFlags() = flags;
        }
        public HN_Line3DDefinition_Mapper() { }
        
        /// <summary>
        /// The nodes of the record's own line class, under one composite that keeps the record's address.
        /// </summary>
        public unsafe INode GetComposite(H_Line3DDefinition* expr, string key)
        {
            string mapperKey = key + "HN_Line3DDefinition_Mapper";
            System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>(Module1.ToNodesOfClass(expr, null, mapperKey));
            // Inserting at position 0 puts the base ahead of every class node.
            nodes.Insert(0, GetBase(expr, mapperKey));
            return new CompositeNode(mapperKey, "Line", new IntPtr(expr), nodes.ToArray());
        }

        /// <summary>
        /// The record given by its address.
        /// </summary>
        public unsafe INode GetComposite(long expr, string key)
        {
            return GetComposite((H_Line3DDefinition*)expr, key);
        }

        public unsafe void GetObject(H_Line3DDefinition* expr, ICompositeNode node)
        {
            // The flags are written before ToObjectOfClass runs on the same record.
            RetrieveBase(expr, (ICompositeNode)node.FindNode("base"));
            Module1.ToObjectOfClass(expr, null, node);
        }

        public unsafe void GetObject(long expr, ICompositeNode node)
        {
            GetObject((H_Line3DDefinition*)expr, node);
        }

        /// <summary>
        /// The record's vtable pointer, its first 8 bytes: it tells the record's class.
        /// </summary>
        public static unsafe long GetVTablePtr(H_Line3DDefinition* expr)
        {
            return *(long*)expr;
        }
    }
}
