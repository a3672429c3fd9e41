using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Exposes the end node type as a single leaf that holds only its native address.
    /// </summary>
    unsafe public class HN_EndNodeTypeVariable_Mapper
    {
        public HN_EndNodeTypeVariable_Mapper() { }
        public INode GetComposite(H_EndNodeTypeVariable* expr,string key)
        {
               string name="m_pEndNodeType";
                IntPtr endNodeTypePointer = new IntPtr(expr->EndNodeType());
                
                // The key has a space after the mapper name.
                return new LeafNode( key+"HN_EndNodeTypeVariable_Mapper "+ name, name, endNodeTypePointer);

        }

       
        /// <summary>
        /// Takes over the end node type that the merged leaf holds.
        /// </summary>
        public void GetObject(H_EndNodeTypeVariable* expr, INode node)
        {
            // The leaf of GetComposite comes wrapped: as the only child of a composite, or as a leaf's value.
            INode leaf = node is ICompositeNode composite ? composite.Children[0] : node;
            if (leaf is LeafNode wrapper && wrapper.Value is INode inner)
                leaf = inner;
            expr->SetEndNodeType((HM_EndNodeType*)((IntPtr)((LeafNode)leaf).Value).ToPointer());
        }
    }


}
