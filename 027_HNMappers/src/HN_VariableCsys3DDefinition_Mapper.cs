/*
 * Writes an edited tree back into a variable 3D coordinate-system definition. It restores the
 * coordinate system first and then the variable-expression base.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_VariableCsys3DDefinition_Mapper
    {
        public HN_VariableCsys3DDefinition_Mapper()
        { }

        unsafe public void GetObject(H_VariableCsys3DDefinition* expr, ICompositeNode node)
        {
            HN_Csys3DDefinition_Mapper c3I = new HN_Csys3DDefinition_Mapper();
            System.IntPtr ci3 = ((ICompositeNode)node.FindNode(".IH_Csys3DDefinition")).Children[0].ObjectPointer;
            // e0 is taken from the definition that the tree's first child refers to. The next line
            // then applies that child's edits to it through the Csys3D mapper.
            HNative.H_VariableCsys3DDefinition_set_e0(expr, HNative.H_Csys3DDefinition_get_e0((H_Csys3DDefinition*)ci3.ToPointer()));
            c3I.GetObject(HNative.H_VariableCsys3DDefinition_get_e0(expr), ((ICompositeNode)((ICompositeNode)node.FindNode(".IH_Csys3DDefinition")).Children[0]));
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.FindNode(".IH_VariableExpression"));
        }
    }
}
