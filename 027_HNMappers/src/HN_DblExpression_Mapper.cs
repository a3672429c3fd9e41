/*
 * Maps a double expression to two nodes and back: a leaf holding its variable value, and a
 * composite for the value base it shares with other value expressions.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_DblExpression_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_DblExpression</param>
        /// <param name="key">Composite Key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_DblExpression* expr, string key)
        {
            // The key is built with "HN_Choice8Expression_Mapper" rather than this class's name,
            // so key K gives K + "HN_Choice8Expression_Mapper.value" for the leaf.
            string expressionMapperKey = key + "HN_Choice8Expression_Mapper";
            INode[] ex = new INode[2];
            ex[0] = new LeafNode(expressionMapperKey + ".value", "Value", expr->VariableValue());
            ex[1] = new CompositeNode(expressionMapperKey + ".IH_ValueExpression", "Value base", HN_ValueExpression_Mapper.GetComposite((H_ValueExpression*)expr, expressionMapperKey + ".IH_ValueExpression"));
            return ex;
        }

        /// <summary>
        /// Get Object
        /// </summary>
        /// <param name="node">Composite Node</param>
        /// <param name="expr">H_DblExpression</param>
        public unsafe void GetObject(ICompositeNode node, H_DblExpression* expr)
        {
            // The leaf's Value is unboxed straight to double, so the merged leaf must hold a boxed
            // double or the cast throws.
            expr->SetValue((double)((LeafNode)node.FindNode(".value")).Value);
            HN_ValueExpression_Mapper.GetObject((ICompositeNode)node.FindNode(".IH_ValueExpression"), (H_ValueExpression*)expr);
        }
    }
}
