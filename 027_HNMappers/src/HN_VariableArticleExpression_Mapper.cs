/*
 * Maps a variable article expression to two composites. Child 0 holds the variable-expression base
 * from HN_VariableExpression_Mapper.GetBase. Child 1 holds the article definition from
 * HN_ArticleExpression_Mapper. GetObject reads them back by position, so the order in GetComposite
 * must not change.
 */
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_VariableArticleExpression_Mapper
    {

        public HN_VariableArticleExpression_Mapper() { }
        public INode[] GetComposite(H_VariableArticleExpression* expr,string key)
        {
            string basename = key + "HN_VariableArticleExpression_Mapper" + ".ArticleBase";
            INode[] index = new INode[2];

            HN_VariableExpression_Mapper baseMapper = new HN_VariableExpression_Mapper();
            // The base nodes come from the static GetBase, keyed with ".ArticleBase".
            index[0] = new CompositeNode(basename, "Article base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, basename));
            
            index [1]= new CompositeNode(key + "HN_VariableArticleExpression_Mapper"+".IH_VariableExpression", "Base", HN_ArticleExpression_Mapper.GetComposite(expr->ArticleDefinition(), key + "HN_VariableArticleExpression_Mapper" + ".IH_VariableExpression"));

            return index;
            
        }
        public void GetObject(H_VariableArticleExpression* expr,ICompositeNode node)
        {
            // Child 0 restores the base before child 1 writes the article definition.
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[0]);
            

            // HN_ArticleExpression_Mapper.GetObject takes the node first and the expression
            // second.
            HN_ArticleExpression_Mapper.GetObject((ICompositeNode)node.Children[1],expr->ArticleDefinition());

           
        }
    }
}
