/*
 * Maps a construction definition's article to a single composite and back, delegating both
 * directions to the variable article expression mapper. GetComposite names the node "Article", and
 * GetObject finds it again by that name.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionDefinitionArticle_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionArticle</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode</returns>
        public unsafe INode GetComposite(H_ConstructionDefinitionArticle* expr, string key)
        {
            // With key K, the composite's key is K +
            // "HN_ConstructionDefinitionArticle_MapperArticle", and the same string is rebuilt as
            // the children's key prefix.
            string expressionMapperKey = key + nameof(HN_ConstructionDefinitionArticle_Mapper) + "Article";
            string value = "Article";
            HN_VariableArticleExpression_Mapper articleMapper = new HN_VariableArticleExpression_Mapper();
            return new CompositeNode(expressionMapperKey, value, articleMapper.GetComposite(expr->Article(), key + nameof(HN_ConstructionDefinitionArticle_Mapper) + "Article"));
        }

        /// <summary>
        /// Get Node Object
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionArticle</param>
        /// <param name="node">Composite Node</param>
        public unsafe void GetObject(H_ConstructionDefinitionArticle* expr, ICompositeNode node)
        {
            HN_VariableArticleExpression_Mapper mapper = new HN_VariableArticleExpression_Mapper();
            // The found node is cast to a composite without a check, so it must be the composite
            // that GetComposite built.
            mapper.GetObject(expr->Article(), (ICompositeNode)node.FindNode("Article"));
        }
    }
}
