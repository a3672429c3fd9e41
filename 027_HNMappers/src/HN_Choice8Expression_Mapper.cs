/*
 * Maps a Choice8 expression to a node pair and back. Child 0 is the choice, built by the Choice8
 * mapper. Child 1 is the value base that the expression shares with other value expressions.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_Choice8Expression_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_Choice8Expression</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_Choice8Expression* expr, string key)
        {
            string expressionMapperKey = key + nameof(HN_Choice8Expression_Mapper);
            INode[] ex = new INode[2];
            HN_Choice8_Mapper choiceMapper = new HN_Choice8_Mapper();
            ex[0] = new CompositeNode(expressionMapperKey + ".choice", "Choice", choiceMapper.GetComposite(expr->Choice(), 
                expressionMapperKey + ".choice"));
            // The cast treats the expression as its value-expression base. With key "P", this
            // node's key is "PHN_Choice8Expression_Mapper.IH_ValueExpressionbase", with no dot
            // before "base".
            ex[1] = new CompositeNode(expressionMapperKey + ".IH_ValueExpression" + "base", 
                "Value base", HN_ValueExpression_Mapper.GetComposite((H_ValueExpression*)expr, expressionMapperKey + ".IH_ValueExpression" + "base"));
            return ex;
        }

        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_Choice8Expression</param>
        /// <param name="node">Composite node</param>
        public unsafe void GetObject(H_Choice8Expression* expr, ICompositeNode node)
        {
            // GetObject reads the children by position, so it depends on GetComposite's order:
            // index 1 is the value base and index 0 is the choice.
            HN_ValueExpression_Mapper.GetObject((ICompositeNode)node.Children[1], (H_ValueExpression*)expr);
            new HN_Choice8_Mapper().GetObject(expr->Choice(), (ICompositeNode)node.Children[0]);
        }
    }
}
