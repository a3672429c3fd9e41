/*
 * Maps a point defined by a plane normal to one "Plane" composite, whose only child comes from
 * HN_Plane3DDefinition_Mapper. It writes the plane back by first replacing expr's plane and then
 * letting the plane mapper fill it.
 */
using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_Point3DDefinitionPlaneNormal_Mapper
    {
        public HN_Point3DDefinitionPlaneNormal_Mapper() { }
        unsafe public HMerge.Base.INode[] GetComposite(H_Point3DDefinitionPlaneNormal* expr, string key)
        {
            INode[] index = new INode[1];
            {

                HN_Plane3DDefinition_Mapper planeMapper = new HN_Plane3DDefinition_Mapper();

                INode[] planeNode = new INode[1];

                // Plane3Definition is passed as a plain pointer, so the plane composite keeps that
                // address for GetObject.
                planeNode[0] =planeMapper.GetComposite(expr->Plane3Definition(), key + "HN_Line3DDefinitionPlaneNormal_Mapper" + "Plane");
                string name = "Plane";
                index[0] =new CompositeNode(key + "HN_Line3DDefinitionPlaneNormal_Mapper" + name, name, planeNode);

            }
            return index;

        }
        unsafe public void GetObject(H_Point3DDefinitionPlaneNormal* expr, ICompositeNode node)
        {
            {

                HN_Plane3DDefinition_Mapper planeMapper = new HN_Plane3DDefinition_Mapper();
                // The address is taken from the wrapper's first child, the composite that
                // HN_Plane3DDefinition_Mapper built with the plane's address.
                IntPtr plane_ptr1 = ((ICompositeNode)node.FindNode("Plane")).Children[0].ObjectPointer;
                // The plane is set to a copy of the node's plane before its fields are written, so
                // the writes reach this expression's own plane.
                expr->SetPlane3Definition(Module1.end((H_Plane3DDefinition*)plane_ptr1.ToPointer()));

               // Plane3Definition is read after the setter, so the mapper fills the plane expr now
               // holds.
               planeMapper.GetObject(expr->Plane3Definition(), (ICompositeNode)((ICompositeNode)node.FindNode("Plane")).Children[0]);

            }


        }
    }
}
