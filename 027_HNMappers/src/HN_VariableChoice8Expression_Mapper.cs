/*
 * Builds a two-child node for a variable choice and restores it by position. The base is handled
 * by the static HN_VariableExpression_Mapper methods, and the choice by a new
 * HN_Choice8Expression_Mapper.
 */
using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a variable choice: child 0 is the variable-expression base, child 1 the choice expression.
    /// </summary>
    unsafe public class HN_VariableChoice8Expression_Mapper
    {
        public HN_VariableChoice8Expression_Mapper() { }
        
        public unsafe INode[] GetComposite(H_VariableChoice8Expression* expr, string key)
        {
            string mapperKey = key + "HN_VariableChoice8Expression_Mapper";
            INode[] index = new INode[2];
            index[0] = new CompositeNode(mapperKey + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, mapperKey + ".IH_VariableExpression"));
            // The choice composite keeps the choice expression's address. Its children are the
            // nodes from HN_Choice8Expression_Mapper.GetComposite.
            index[1] = new CompositeNode(mapperKey + ".Choice8Expression", "Choice", new IntPtr(expr->Choice8Expression()), new HN_Choice8Expression_Mapper().GetComposite(expr->Choice8Expression(), mapperKey + ".Choice8Expression"));
            return index;
        }

        /// <summary>
        /// Reads the children by position, in the order of GetComposite.
        /// </summary>
        public unsafe void GetObject(H_VariableChoice8Expression* expr, ICompositeNode node)
        {
            // Child 0 must be the base composite. A tree whose children were reordered would send
            // the choice nodes to RetrieveBase.
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[0]);
            // Unlike the integer mapper, HN_Choice8Expression_Mapper.GetObject takes the
            // expression first and the node second.
            new HN_Choice8Expression_Mapper().GetObject(expr->Choice8Expression(), (ICompositeNode)node.Children[1]);
        }
    }
}
