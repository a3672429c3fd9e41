/*
 * Maps a coordinate system given by a point and two angles to a three-node tree, and back again.
 * The point sits inline in the struct, so its address is taken directly and wrapped in a one-child
 * composite. The Z and X angles are pointer fields handed to the double expression mapper.
 * GetObject repeats the same three lookups in the same order.
 */
using HMerge.Base;
using System;

namespace HN_Mappers
{
    public class HN_Csys3DDefinition2Angles_Mapper
    {
        public unsafe INode[] GetComposite(H_Csys3DDefinition2Angles* expr, string key)
        {
            INode[] children = new INode[3]; 
            {
                HN_Point3DDefinition_Mapper mapper0 = new HN_Point3DDefinition_Mapper();
                INode[] children0 = new INode[1]; { children0[0] = mapper0.GetComposite(&(expr->Point0), key + "HN_Csys3DDefinition2Angles_Mapper" + "point0"); }
                children[0] = new CompositeNode(key + "HN_Csys3DDefinition2Angles_Mapper" + "point0", "Point", children0); //Field 1
                
                HN_DblExpression_Mapper mapper1 = new HN_DblExpression_Mapper();
                children[1] = new CompositeNode(key + "HN_Csys3DDefinition2Angles_Mapper" + "z_angle", "Z angle", mapper1.GetComposite(expr->m_pl_z_angle, key + "HN_Csys3DDefinition2Angles_Mapper" + "z_angle")); //Field 2
                
                HN_DblExpression_Mapper mapper2 = new HN_DblExpression_Mapper();
                children[2] = new CompositeNode(key + "HN_Csys3DDefinition2Angles_Mapper" + "x_angle", "X angle", mapper2.GetComposite(expr->m_pl_x_angle, key + "HN_Csys3DDefinition2Angles_Mapper" + "x_angle")); //Field 3
            }

            return children;
        }
        public unsafe void GetObject(H_Csys3DDefinition2Angles* expr, ICompositeNode node)
        {
            {
                var composite0 = node.FindNode("point0") as ICompositeNode;
                var mapper0 = new HN_Point3DDefinition_Mapper();
                IntPtr ptr0 = composite0.Children[0].ObjectPointer;
                // The whole point struct is first copied from the memory the merged child points
                // at, which must hold an H_Point3DDefinition. Only then does the point mapper
                // refine that copy; swapping the two steps would let the raw copy overwrite the
                // mapper's work.
                expr->Point0 = *((H_Point3DDefinition*)ptr0.ToPointer());
                mapper0.GetObject(&(expr->Point0), composite0.Children[0] as ICompositeNode);
                
                var mapper1 = new HN_DblExpression_Mapper();
                mapper1.GetObject(node.FindNode("z_angle") as ICompositeNode, expr->m_pl_z_angle);
                
                var mapper2 = new HN_DblExpression_Mapper();
                mapper2.GetObject(node.FindNode("x_angle") as ICompositeNode, expr->m_pl_x_angle);
            }
        }
    }
}
