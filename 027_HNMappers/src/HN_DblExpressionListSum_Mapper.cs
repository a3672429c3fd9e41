/*
 * Maps a sum-of-values list to one composite holding the sum expression and the list of values,
 * and writes merged trees back. One object's address serves both parts. The sum is reached through
 * its m_plSumme pointer. The list is reached by casting the whole struct to a list pointer, so the
 * list data must start at the struct's address.
 */
using HMerge.Base;
using System;

namespace HN_Mappers
{
    // uses referenced class: HN_DblExpressionList_Mapper
    // uses referenced class: HN_DblExpression_Mapper
    public class HN_DblExpressionListSum_Mapper
    {
        public unsafe ICompositeNode GetComposite(H_DblExpressionListSum* expr, string key)
        {
            // Uses "Sum list" as the display name when none is given.
            return this.GetComposite(expr, key, "Sum list");
        }
        public unsafe ICompositeNode GetComposite(H_DblExpressionListSum* expr, string key, string name)
        {
            INode[] children = new INode[2];
            {
                HN_DblExpressionList_Mapper mapper0 = new HN_DblExpressionList_Mapper();
                
                HN_DblExpression_Mapper mapper1 = new HN_DblExpression_Mapper();
                children[0] = new CompositeNode(key + "HN_DblExpressionListSum_Mapper" + ".sum", "Sum", new IntPtr((void*)expr->m_plSumme), mapper1.GetComposite(expr->m_plSumme, key + "HN_DblExpressionListSum_Mapper" + ".sum")); //Field 1
                
                children[1] = mapper0.GetComposite((H_DblExpressionList*)expr, key + "HN_DblExpressionListSum_Mapper" + ".list"); //Field 2
            }

            return new CompositeNode(key + "HN_DblExpressionListSum_Mapper", name, children);
        }
        public unsafe void GetObject(ICompositeNode node, H_DblExpressionListSum* obj)
        {
            {
                var mapper0a = new HN_DblExpression_Mapper();
                // Children are read by position, so the sum must stay first and the list second,
                // as GetComposite builds them.
                mapper0a.GetObject(node.Children[0] as ICompositeNode, obj->m_plSumme);
                
                var mapper1 = new HN_DblExpressionList_Mapper();
                mapper1.GetObject(node.Children[1] as ICompositeNode, (H_DblExpressionList*)obj);
            }
        }
    }
}
