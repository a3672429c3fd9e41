/*
 * Maps a variable fixed glazing expression to four children in a fixed order. They are the
 * variable-expression base, the thickness and composition leaves, and the fixed glazing composite
 * from HN_FixedGlazingExpressionC_Mapper. GetObject reads the children by position, so inserting
 * or reordering nodes in GetComposite would hand the wrong node to each step.
 */
using System;
using GenericHost;

namespace HN_Mappers
{
    unsafe public class HN_VariableFixedGlazingExpression_Mapper
    {
        public HN_VariableFixedGlazingExpression_Mapper() { }

        public HMerge.Base.INode[] GetComposite(H_VariableFixedGlazingExpression* expr,string key)
        {
             HMerge.Base.INode[] nodes = new HMerge.Base.INode[4];

               nodes[0]=new HMerge.Base.CompositeNode(key+"HN_VariableFixedGlazingExpression_Mapper" + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, key +"HN_VariableFixedGlazingExpression_Mapper"+ ".IH_VariableExpression"));
               HN_FixedGlazingExpressionC_Mapper glazingMapper = new HN_FixedGlazingExpressionC_Mapper();


               {
                       string value = H_String.ToManagedString(expr->Thickness());
                IntPtr thicknessPointer = new IntPtr(expr->Thickness());
               
               // The leaf shows the managed text of the native string and keeps the string's
               // address. GetObject later uses that address as the source of H_String.Assign.
               nodes[1] = new HMerge.Base.LeafNode(key+"HN_VariableFixedGlazingExpression_Mapper" + ".Thickness", "Thickness",value,thicknessPointer);
                }
               {
                      string value = H_String.ToManagedString(expr->Composition());
                IntPtr compositionPointer = new IntPtr(expr->Composition());
                   nodes[2] = new HMerge.Base.LeafNode(key+"HN_VariableFixedGlazingExpression_Mapper" + ".Composition", "Composition", value,compositionPointer);
               }
               // This composite keeps no object pointer of its own; its children come from the
               // glazing mapper.
               nodes[3]=new HMerge.Base.CompositeNode(key+"HN_VariableFixedGlazingExpression_Mapper", "Base", glazingMapper.GetComposite(expr->FixedGlazing(), key +"HN_VariablePoint3DDefinition_Mapper" + ".IH_VariableExpression"));
                        return nodes;
            
        }
        public void GetObject(H_VariableFixedGlazingExpression* expr, HMerge.Base.ICompositeNode node)
        {
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (HMerge.Base.ICompositeNode)node.Children[0]);

            {
                IntPtr thicknessPointer = node.Children[1].ObjectPointer;
                // The thickness is copied from the string that child 1 points to, not parsed from
                // its displayed text.
                H_String.Assign(expr->Thickness(), (H_String*)thicknessPointer.ToPointer());

            }
            {
                IntPtr compositionPointer = node.Children[2].ObjectPointer;
                // Composition works the same way, through child 2's object pointer.
                H_String.Assign(expr->Composition(), (H_String*)compositionPointer.ToPointer());

            }
            
            // The fixed glazing is restored last, from child 3.
            new HN_FixedGlazingExpressionC_Mapper().GetObject(expr->FixedGlazing(), (HMerge.Base.ICompositeNode)node.Children[3]);
        }
    }
}
