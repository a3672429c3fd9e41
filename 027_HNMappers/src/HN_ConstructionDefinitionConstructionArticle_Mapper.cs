/*
 * Builds the node view of a construction definition that holds a construction article: one
 * composite whose children come from the construction article mapper.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionDefinitionConstructionArticle_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionConstructionArticle</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionDefinitionConstructionArticle* expr, string key)
        {
            INode[] ex = new INode[1];
            HN_ConstructionArticle_Mapper constructionArticleMapper = new HN_ConstructionArticle_Mapper();
            // The composite keeps the address of the whole definition, not of the article inside
            // it.
            IntPtr Pp = new IntPtr((void*)expr);
            // With key K, the string K +
            // "HN_ConstructionDefinitionConstructionArticle_Mapper.ConstructionArticle" serves as
            // both the composite's key and its children's prefix.
            ex[0] = new CompositeNode(key + nameof(HN_ConstructionDefinitionConstructionArticle_Mapper) + ".ConstructionArticle", "Construction article", Pp, constructionArticleMapper.GetComposite(expr->ConstructionArticle(), key + nameof(HN_ConstructionDefinitionConstructionArticle_Mapper) + ".ConstructionArticle"));
            return ex;
        }
    }
}
