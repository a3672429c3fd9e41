/*
 * Maps a construction definition's pane to a one-element node array and back. The fixed glazing
 * expression mapper builds and reads its only child.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionDefinitionPane_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionPane</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionDefinitionPane* expr, string key)
        {
            INode[] ex = new INode[1];
            // This puts dots on both sides of the mapper name, so key K gives K +
            // ".HN_ConstructionDefinitionPane_Mapper.FixedGlazing" for the child.
            key += ".HN_ConstructionDefinitionPane_Mapper.";
            HN_VariableFixedGlazingExpression_Mapper fixedGlazingMapper = new HN_VariableFixedGlazingExpression_Mapper();
            ex[0] = new CompositeNode(key + "FixedGlazing", 
                "Fixed glazing", fixedGlazingMapper.GetComposite(expr->FixedGlazing(), key + "FixedGlazing"));
            return ex;
        }

        /// <summary>
        /// Get Node Object
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionPane</param>
        /// <param name="node">Composite Node</param>
        public unsafe void GetObject(H_ConstructionDefinitionPane* expr, ICompositeNode node)
        {
            HN_VariableFixedGlazingExpression_Mapper mapper = new HN_VariableFixedGlazingExpression_Mapper();
            // GetObject takes the first child by position rather than by name, which works only
            // while GetComposite keeps fixed glazing at index 0.
            mapper.GetObject(expr->FixedGlazing(), (ICompositeNode)node.Children[0]);
        }
    }
}
