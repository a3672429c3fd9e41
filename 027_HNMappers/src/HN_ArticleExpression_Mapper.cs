using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an article expression: its value base, select filter, article type and country map.
    /// </summary>
    public class HN_ArticleExpression_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ArticleExpression</param>
        /// <param name="key">Composite key</param>
        /// <returns>Node[]</returns>
        public static unsafe INode[] GetComposite(H_ArticleExpression* expr, string key)
        {
            INode[] ex = new INode[4];
            string expressionKey = key + nameof(HN_ArticleExpression_Mapper);
            // The key of the child composite is built from the bare key, not from expressionKey,
            // so its descendants do not carry this class name.
            ex[0] = new CompositeNode(expressionKey + ".value", "Value", HN_ValueExpression_Mapper.GetComposite((H_ValueExpression*)expr, key + ".value"));
            ex[1] = new LeafNode(expressionKey + "sel_filter", "Select filter", new string(expr->SelectFilter()->Key()));
            
            string articleType = expr->Type().ToString();
            // The type is kept twice, as an int for writing back and as its decimal text for
            // display.
            ex[2] = new LeafNode(expressionKey + "select_article_type", "Select article type", expr->Type(), articleType);

            ex[3] = HN_Helpers.GetCompositeFromCountriesList(expressionKey + ".CountryMap", expr->CountryMap());
            return ex;
        }

        /// <summary>
        /// Writes the value base back from the ".value" node; the filter, type and countries are shown only.
        /// </summary>
        public static unsafe void GetObject(ICompositeNode node, H_ArticleExpression* expr)
        {
            HN_ValueExpression_Mapper.GetObject((ICompositeNode)node.FindNode(".value"), (H_ValueExpression*)expr);
        }
    }
}
