/*
 * Maps a variable line definition. Child 0 is a wrapper composite whose only child is the
 * HN_Line3DDefinition_Mapper composite, and child 1 is the variable-expression base. GetObject
 * replaces expr's line using the address that inner composite keeps, fills the line from the same
 * composite, and then restores the base.
 */
using System;
using HN_Mappers;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_VariableLine3DDefinition_Mapper
    {
        public HN_VariableLine3DDefinition_Mapper() { }

        public INode[] GetComposite(H_VariableLine3DDefinition* expr,string key)
        {

            INode[] index = new INode[2];
            {
               INode[] line_node = new INode[1];
                {
                HN_Line3DDefinition_Mapper subnode = new HN_Line3DDefinition_Mapper();
                // Line3D is passed to the pointer overload, which keeps that address in the
                // composite it builds.
                line_node[0]=subnode.GetComposite(expr->Line3D(),key+"HN_VariableLine3DDefinition_Mapper" + ".IH_Line3DDefinition");
                }
               index[0] = new CompositeNode(key+"HN_VariableLine3DDefinition_Mapper" + ".IH_Line3DDefinition", "Line", line_node);
             }
               index[1]=new CompositeNode(key + "HN_VariableLine3DDefinition_Mapper" + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, key + "HN_VariableLine3DDefinition_Mapper" + ".IH_VariableExpression"));
               return index;
        }
        public void GetObject(H_VariableLine3DDefinition* expr, ICompositeNode node)
        {
            HN_Line3DDefinition_Mapper lineMapper = new HN_Line3DDefinition_Mapper();
            {
                // The pointer sits two levels down: child 0 is the wrapper, and its first child is
                // the line composite whose ObjectPointer is the mapped line's address.
                IntPtr line_ptr1 = ((ICompositeNode)node.Children[0]).Children[0].ObjectPointer;
                // The line is set to a copy of the node's line first, so the following GetObject
                // writes into this expression's own line, not into the tree's source.
                expr->SetLine3D(Module1.eps((H_Line3DDefinition*)line_ptr1.ToPointer()));

                lineMapper.GetObject(expr->Line3D(), (ICompositeNode)((ICompositeNode)node.Children[0]).Children[0]);
                
            }
            
            // The base is restored last, from child 1.
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[1]);
        }
    }
}
