/*
 * Maps a construction definition's double variable to a single composite named "Double" and back,
 * with the variable double expression mapper doing the work in both directions.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionDefinitionDouble_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionDouble</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode</returns>
        public unsafe INode GetComposite(H_ConstructionDefinitionDouble* expr, string key)
        {
            // With key K, the composite's key is K +
            // "HN_ConstructionDefinitionDouble_MapperDouble". The same string is rebuilt for the
            // children's prefix, so the two always agree.
            string expressionMapperKey = key + nameof(HN_ConstructionDefinitionDouble_Mapper) + "Double";
            string value = "Double";
            HN_VariableDoubleExpression_Mapper mapper = new HN_VariableDoubleExpression_Mapper();
            return new CompositeNode(expressionMapperKey, value, mapper.GetComposite(expr->Double(), key + nameof(HN_ConstructionDefinitionDouble_Mapper) + "Double"));
        }

        /// <summary>
        /// Get Node Object
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionDouble</param>
        /// <param name="node">Composite Node</param>
        public unsafe void GetObject(H_ConstructionDefinitionDouble* expr, ICompositeNode node)
        {
            HN_VariableDoubleExpression_Mapper mapper = new HN_VariableDoubleExpression_Mapper();
            // GetObject finds the composite by "Double" and casts it without a check, so the node
            // must be the one GetComposite made.
            mapper.GetObject(expr->Double(), (ICompositeNode)node.FindNode("Double"));
        }
    }
}
