/*
 * Converts a native insert-cylinder command into six display nodes and writes an edited tree back
 * into it. GetComposite emits three 3D points (base point, z direction and start direction), each
 * wrapped in a one-child composite. These are followed by the height, radius and angle double
 * expressions. GetObject walks the same six entries by their key suffixes: it installs a fresh
 * native point for each of the three points before applying edits, then restores the three
 * doubles. Within each method, one point mapper and one double mapper serve all of the entries.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_InsertCylinder_Mapper
    {
        public HN_InsertCylinder_Mapper()
        { }

        unsafe public INode[] GetComposite(H_InsertCylinder* expr, string key)
        {
            INode[] expressionlist = new INode[6];
            HN_DblExpression_Mapper dmap = new HN_DblExpression_Mapper();
            HN_Point3DDefinition_Mapper pmap = new HN_Point3DDefinition_Mapper();
            key += "HN_InsertCylinder_Mapper";

            // point_0
            {
                // The point mapper returns a single node, so it goes into a one-element array and
                // becomes the only child of a named composite. GetObject reads it back as
                // Children[0].
                INode[] point = new INode[1];
                point[0] = pmap.GetComposite(HNative.H_Point3DDefinitionHolder_get(HNative.H_InsertCylinder_get_Point0(expr)), key + "point_0");
                expressionlist[0] = new CompositeNode(key + "point_0", "point_0", point);
            }
            // zDirection
            {
                INode[] point = new INode[1];
                point[0] = pmap.GetComposite(HNative.H_Point3DDefinitionHolder_get(HNative.H_InsertCylinder_get_ZDirection(expr)), key + "zDirection");
                expressionlist[1] = new CompositeNode(key + "zDirection", "zDirection", point);
            }
            // StartDirection
            {
                INode[] point = new INode[1];
                point[0] = pmap.GetComposite(HNative.H_Point3DDefinitionHolder_get(HNative.H_InsertCylinder_get_StartDirection(expr)), key + "StartDirection");
                expressionlist[2] = new CompositeNode(key + "StartDirection", "StartDirection", point);
            }
            // height1
            expressionlist[3] = new CompositeNode(key + "height1", "height1", dmap.GetComposite(HNative.H_InsertCylinder_get_Height(expr), key + "height1"));
            // radius
            expressionlist[4] = new CompositeNode(key + "radius", "radius", dmap.GetComposite(HNative.H_InsertCylinder_get_Radius(expr), key + "radius"));
            // angle_1
            expressionlist[5] = new CompositeNode(key + "angle_1", "angle_1", dmap.GetComposite(HNative.H_InsertCylinder_get_Angle(expr), key + "angle_1"));
            return expressionlist;
        }

        unsafe public void GetObject(H_InsertCylinder* expr, ICompositeNode node)
        {
            HN_DblExpression_Mapper dmap = new HN_DblExpression_Mapper();
            HN_Point3DDefinition_Mapper pmap = new HN_Point3DDefinition_Mapper();

            System.IntPtr point0 = ((ICompositeNode)node.FindNode("point_0")).Children[0].ObjectPointer;
            // The point that the child node refers to is passed through H_Point3DDefinition_copy,
            // and the result is installed in the command's holder before the point mapper runs.
            HNative.H_Point3DDefinitionHolder_set(HNative.H_InsertCylinder_get_Point0(expr), HNative.H_Point3DDefinition_copy((H_Point3DDefinition*)point0.ToPointer()));
            // This must follow the set above, because the mapper writes the child's edits into
            // whatever point the holder now holds. Reversing the two calls would edit the point
            // that is about to be replaced.
            pmap.GetObject(HNative.H_Point3DDefinitionHolder_get(HNative.H_InsertCylinder_get_Point0(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("point_0")).Children[0]);

            // The z direction follows the same set-then-map order as the base point.
            System.IntPtr zDirection = ((ICompositeNode)node.FindNode("zDirection")).Children[0].ObjectPointer;
            HNative.H_Point3DDefinitionHolder_set(HNative.H_InsertCylinder_get_ZDirection(expr), HNative.H_Point3DDefinition_copy((H_Point3DDefinition*)zDirection.ToPointer()));
            pmap.GetObject(HNative.H_Point3DDefinitionHolder_get(HNative.H_InsertCylinder_get_ZDirection(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("zDirection")).Children[0]);

            // The start direction also follows the set-then-map order, reading its point from the
            // first child of the "StartDirection" composite.
            System.IntPtr startDirection = ((ICompositeNode)node.FindNode("StartDirection")).Children[0].ObjectPointer;
            HNative.H_Point3DDefinitionHolder_set(HNative.H_InsertCylinder_get_StartDirection(expr), HNative.H_Point3DDefinition_copy((H_Point3DDefinition*)startDirection.ToPointer()));
            pmap.GetObject(HNative.H_Point3DDefinitionHolder_get(HNative.H_InsertCylinder_get_StartDirection(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("StartDirection")).Children[0]);

            // The three doubles are restored last. Each uses the double-expression mapper's
            // node-first argument order.
            dmap.GetObject((ICompositeNode)node.FindNode("height1"), HNative.H_InsertCylinder_get_Height(expr));
            dmap.GetObject((ICompositeNode)node.FindNode("radius"), HNative.H_InsertCylinder_get_Radius(expr));
            dmap.GetObject((ICompositeNode)node.FindNode("angle_1"), HNative.H_InsertCylinder_get_Angle(expr));
        }
    }
}
