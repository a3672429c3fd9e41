/*
 * Writes an edited tree back into a variable 3D point definition. It restores the point first and
 * then the variable-expression base.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_VariablePoint3DDefinition_Mapper
    {
        public HN_VariablePoint3DDefinition_Mapper()
        { }

        unsafe public void GetObject(H_VariablePoint3DDefinition* expr, ICompositeNode node)
        {
            HN_Point3DDefinition_Mapper p3I = new HN_Point3DDefinition_Mapper();
            // The point is found by position, as the first child of the first child, not by name.
            // The point composite must therefore stay first in the tree.
            System.IntPtr pi3 = ((ICompositeNode)node.Children[0]).Children[0].ObjectPointer;
            // The holder receives a point built by CreatePoint3dDefinition from the tree's point,
            // before the point mapper applies the child's edits to it.
            HNative.H_Point3DDefinitionHolder_set(HNative.H_VariablePoint3DDefinition_get_e0Holder(expr), HNative.CreatePoint3dDefinition((H_Point3DDefinition*)pi3.ToPointer()));
            p3I.GetObject(HNative.H_VariablePoint3DDefinition_get_e0(expr), (ICompositeNode)((ICompositeNode)node.Children[0]).Children[0]);
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.FindNode(".IH_VariableExpression"));
        }
    }
}
