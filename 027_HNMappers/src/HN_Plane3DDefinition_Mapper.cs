using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Builds the "Base" node holding the plane flags.
    /// </summary>
    unsafe public class HN_Plane3DDefinition_Mapper
    {
        unsafe HMerge.Base.INode GetCompositeBase(H_Plane3DDefinition* expr,string key)
        {
            // "base" is added here and again below, so the leaf key ends in "basebaseflags".
            key=key+"HN_Plane3DDefinition_Mapper" + "base";
            INode[] index=new INode[1];
            {
                int value = expr->pFlags()->ivar;
                index[0] = new LeafNode(key + "base" + "flags", "Flags", expr->pFlags()->ivar, value.ToString());
                
            }
            return new CompositeNode(key + "base", "Base", index);
            
      }
        public HN_Plane3DDefinition_Mapper() { }
        
        /// <summary>
        /// The nodes of the record's own plane class, under one composite that keeps the record's address.
        /// </summary>
        public unsafe INode GetComposite(H_Plane3DDefinition* expr, string key)
        {
            string mapperKey = key + "HN_Plane3DDefinition_Mapper";
            System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>(Module1.ToNodesOfClass(expr, null, mapperKey));
            nodes.Insert(0, GetCompositeBase(expr, mapperKey));
            return new CompositeNode(mapperKey, "Plane", new IntPtr(expr), nodes.ToArray());
        }

        /// <summary>
        /// The record given by its address.
        /// </summary>
        public unsafe INode GetComposite(long expr, string key)
        {
            return GetComposite((H_Plane3DDefinition*)expr, key);
        }

        public unsafe void GetObject(H_Plane3DDefinition* expr, ICompositeNode node)
        {
            Module1.ToObjectOfClass(expr, null, node);
        }

        public unsafe void GetObject(long expr, ICompositeNode node)
        {
            GetObject((H_Plane3DDefinition*)expr, node);
        }

        /// <summary>
        /// The record's vtable pointer, its first 8 bytes: it tells the record's class.
        /// </summary>
        public static unsafe long GetVTablePtr(H_Plane3DDefinition* expr)
        {
            return *(long*)expr;
        }

        /// <summary>
        /// Makes the plane field hold a copy of the merged plane.
        /// </summary>
        public static unsafe void SetObjectPointer(H_Plane3DDefinition* target, H_Plane3DDefinition* source)
        {
            HNative.H_Plane3DDefinitionHolder_set(target, HNative.H_Plane3DDefinition_copy(source));
        }
    }
}
