/*
 * Maps a point defined by a plane and a line. Each is wrapped in a composite named "Plane" or
 * "Line", whose only child is built by HN_Plane3DDefinition_Mapper or HN_Line3DDefinition_Mapper.
 * GetObject finds the wrappers by those names, so the names must match in both methods. For each
 * part, it takes the object pointer of the wrapped child, passes it through Module1.eps for the
 * line or Module1.end for the plane, and sets the result on expr.
 */
using System;
using GenericHost;

namespace HN_Mappers
{
    unsafe public class HN_Point3DDefinitionPlaneLine_Mapper
    {
        public HN_Point3DDefinitionPlaneLine_Mapper() { }

        unsafe public HMerge.Base.INode[] GetComposite(H_Point3DDefinitionPlaneLine* expr,string key)
        {
            HMerge.Base.INode[] parent_Node = new HMerge.Base.INode[2];
            {
                HN_Plane3DDefinition_Mapper planeMapper = new HN_Plane3DDefinition_Mapper();

                HMerge.Base.INode[] planeNode = new HMerge.Base.INode[1];

                // PlaneDefinition is cast to H_Plane3DDefinition* and given straight to the
                // pointer overload.
                planeNode[0] = planeMapper.GetComposite((H_Plane3DDefinition*)expr->PlaneDefinition(), key + "HN_Point3DDefinitionPlaneLine_Mapper" + "Plane");
                string name = "Plane";

                parent_Node[0] = new HMerge.Base.CompositeNode(key + "HN_Point3DDefinitionPlaneLine_Mapper" + name, name, planeNode);

            }
            {
                HN_Line3DDefinition_Mapper lineMapper = new HN_Line3DDefinition_Mapper();
                HMerge.Base.INode[] lineNode = new HMerge.Base.INode[1];

                // Line3DDefinition yields a pointer to the stored pointer. Reading it as a long
                // gives the line's own address for the long overload.
                H_Line3DDefinition** lineRef = expr->Line3DDefinition();

                lineNode[0] = lineMapper.GetComposite(*(long*)lineRef, key + "HN_Point3DDefinitionPlaneLine_Mapper" + "Line");
                string name = "Line";

                parent_Node[1] = new HMerge.Base.CompositeNode(key + "HN_Point3DDefinitionPlaneLine_Mapper" + name, name, lineNode);
            }


            return parent_Node;

        }

        /// <summary>
        /// Both are set to copies of the node's objects first, then each sub-mapper writes into
        /// its copy.
        /// </summary>
        unsafe public void GetObject(H_Point3DDefinitionPlaneLine* expr,HMerge.Base.ICompositeNode node)
        {
            IntPtr line_ptr1 = ((HMerge.Base.ICompositeNode)node.FindNode("Line")).Children[0].ObjectPointer;
            // The line is set here, ahead of the plane block, but it is filled only after the
            // plane. The two objects are set and written independently.
            expr->SetLine3DDefinition(Module1.eps((H_Line3DDefinition*)line_ptr1.ToPointer()));

            {
                HN_Plane3DDefinition_Mapper planeMapper = new HN_Plane3DDefinition_Mapper();
                IntPtr plane_ptr1 = ((HMerge.Base.ICompositeNode)node.FindNode("Plane")).Children[0].ObjectPointer;
                // The plane's address comes from the first child of the "Plane" wrapper.
                expr->SetPlaneDefinition(Module1.end((H_Plane3DDefinition*)plane_ptr1.ToPointer()));

                // PlaneDefinition is read after the setter, so the plane mapper receives the
                // pointer expr now holds.
                planeMapper.GetObject(expr->PlaneDefinition(), (HMerge.Base.ICompositeNode)((HMerge.Base.ICompositeNode)node.FindNode("Plane")).Children[0]);

            }

           
            {
                HN_Line3DDefinition_Mapper lineMapper = new HN_Line3DDefinition_Mapper();



                // The pointer is dereferenced again after SetLine3DDefinition, so the line mapper
                // receives the address expr now holds.
                H_Line3DDefinition** lineRef = expr->Line3DDefinition();

                lineMapper.GetObject(*(long*)lineRef, (HMerge.Base.ICompositeNode)((HMerge.Base.ICompositeNode)node.FindNode("Line")).Children[0]);
                
            }


           
        }
    }
}
