/*
 * Builds the node view of a construction definition's framework: one composite that keeps the
 * framework's address and holds the nodes produced by the framework mapper.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionDefinitionFramework_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionFramework</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionDefinitionFramework* expr, string key)
        {
            INode[] ex = new INode[1];
            // The address kept here is that of the framework field, not of the whole definition.
            IntPtr Pp = new IntPtr((void*)expr->Framework());
            string frameworkValue = "Framework";
            HN_Framework_Mapper frameworkMapper = new HN_Framework_Mapper();
            // With key K, the composite's key and its children's prefix are both K +
            // "HN_ConstructionDefinitionFramework_MapperFramework".
            ex[0] = new CompositeNode(key + nameof(HN_ConstructionDefinitionFramework_Mapper) + frameworkValue, frameworkValue, Pp, frameworkMapper.GetComposite((H_Framework*)expr->Framework(), key + nameof(HN_ConstructionDefinitionFramework_Mapper) + "Framework"));
            return ex;
        }
    }
}
