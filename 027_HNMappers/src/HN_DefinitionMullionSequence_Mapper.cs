using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_DefinitionMullionSequence_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_DefinitionMullionSequence</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_DefinitionMullionSequence* expr, string key)
        {
            // Always returns an empty array, so the sequence gets no child nodes.
            INode[] iNodes = new INode[0];
            return iNodes;
        }

        /// <summary>
        /// Get Node Object
        /// </summary>
        /// <param name="expr">H_DefinitionMullionSequence</param>
        /// <param name="node">Composite Node</param>
        public unsafe void GetObject(H_DefinitionMullionSequence* expr, ICompositeNode node)
        {
        }
    }
}
