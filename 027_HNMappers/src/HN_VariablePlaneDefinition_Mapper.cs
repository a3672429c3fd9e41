/*
 * Converts a variable plane definition into two nodes and writes an edited tree back into it. The
 * nodes are the plane, wrapped in a one-child composite, and the variable-expression base.
 * GetObject installs a copy of the tree's plane in the holder, applies the child's edits to it,
 * and then restores the base.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_VariablePlaneDefinition_Mapper
    {
        public HN_VariablePlaneDefinition_Mapper()
        { }

        unsafe public INode[] GetComposite(H_VariablePlane3DDefinition* expr, string key)
        {
            INode[] res = new INode[2];
            {
                INode[] p3I = new INode[1];
                HN_Plane3DDefinition_Mapper p3I2 = new HN_Plane3DDefinition_Mapper();
                // The plane mapper returns one node, which becomes the only child of the
                // ".IH_Plane3DDefinition" composite. GetObject reads that child back as
                // Children[0].
                p3I[0] = p3I2.GetComposite(HNative.H_VariablePlane3DDefinition_get_e0(expr), key + "HN_VariablePlaneDefinition_Mapper" + ".IH_Plane3DDefinition");
                res[0] = new CompositeNode(key + "HN_VariablePlaneDefinition_Mapper" + ".IH_Plane3DDefinition", "Plane", p3I);
            }
            // The base entry is built by the shared variable-expression helper, and GetObject
            // reverses it with RetrieveBase.
            res[1] = new CompositeNode(key + "HN_VariablePlaneDefinition_Mapper" + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, key + "HN_VariablePlaneDefinition_Mapper" + ".IH_VariableExpression"));
            return res;
        }

        unsafe public void GetObject(H_VariablePlane3DDefinition* expr, ICompositeNode node)
        {
            HN_Plane3DDefinition_Mapper p3I = new HN_Plane3DDefinition_Mapper();
            System.IntPtr pi3 = ((ICompositeNode)node.FindNode(".IH_Plane3DDefinition")).Children[0].ObjectPointer;
            HNative.H_Plane3DDefinitionHolder_set(HNative.H_VariablePlane3DDefinition_get_e0Holder(expr), HNative.H_Plane3DDefinition_copy((H_Plane3DDefinition*)pi3.ToPointer()));
            // This runs after the holder is set, so the edits land on the newly installed plane.
            p3I.GetObject(HNative.H_VariablePlane3DDefinition_get_e0(expr), ((ICompositeNode)((ICompositeNode)node.FindNode(".IH_Plane3DDefinition")).Children[0]));
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.FindNode(".IH_VariableExpression"));
        }
    }
}
