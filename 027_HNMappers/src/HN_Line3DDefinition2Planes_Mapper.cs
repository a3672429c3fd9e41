/*
 * Maps a line defined by two planes to a node tree and back. GetComposite builds one composite per
 * plane, each holding the tree that HN_Plane3DDefinition_Mapper makes for that plane. GetObject
 * reads the same shape back. For each plane it takes the edited child's object pointer and stores
 * the class value GetVTablePtr reads from it in the record. It then lets the plane mapper write
 * the child's fields into that plane.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinition2Planes class mapper
    /// </summary>
    public class HN_Line3DDefinition2Planes_Mapper
    {
        public unsafe INode[] GetComposite(H_Line3DDefinition2Planes* expr, String key)
        {
            // Slot 0 holds Plane 1 and slot 1 holds Plane 2. Names are the key, the mapper name
            // and the field, so key K gives KHN_Line3DDefinition2Planes_Mapperplane1; GetObject
            // finds the composites by the tails plane1 and plane2.
            INode[] nodes = new INode[2];
            String nodeName, nodeText;
            INode[] childNodes;
            HN_Plane3DDefinition_Mapper plane3DDefinitionMapperObj = new HN_Plane3DDefinition_Mapper();
            nodeName = key + "HN_Line3DDefinition2Planes_Mapper" + "plane1";
            nodeText = "Plane 1";
            childNodes = new INode[1]; ;
            childNodes[0] = plane3DDefinitionMapperObj.GetComposite(H_Line3DDefinition2Planes.Plane1(expr), key + "HN_Line3DDefinition2Planes_Mapper" + "plane1");
            nodes[0] = new CompositeNode(nodeName, nodeText, childNodes);
            nodeName = key + "HN_Line3DDefinition2Planes_Mapper" + "plane2";
            nodeText = "Plane 2";
            childNodes = new INode[1]; ;
            childNodes[0] = plane3DDefinitionMapperObj.GetComposite(H_Line3DDefinition2Planes.Plane2(expr), key + "HN_Line3DDefinition2Planes_Mapper" + "plane2");
            nodes[1] = new CompositeNode(nodeName, nodeText, childNodes);
            return nodes;
        }
        public unsafe void GetObject(H_Line3DDefinition2Planes* expr, ICompositeNode node)
        {
            HN_Plane3DDefinition_Mapper plane3DDefinitionMapperObj = new HN_Plane3DDefinition_Mapper();

            IntPtr objectPointer = ((ICompositeNode)node.FindNode("plane1")).Children[0].ObjectPointer;
            // Both planes get their class set before either is filled, so each plane mapper below
            // is handed a slot that already carries the edited plane's class.
            H_Line3DDefinition2Planes.SetPlane1(expr, HN_Plane3DDefinition_Mapper.GetVTablePtr((H_Plane3DDefinition*)((void*)objectPointer)));
            objectPointer = ((ICompositeNode)node.FindNode("plane2")).Children[0].ObjectPointer;
            H_Line3DDefinition2Planes.SetPlane2(expr, HN_Plane3DDefinition_Mapper.GetVTablePtr((H_Plane3DDefinition*)((void*)objectPointer)));
            plane3DDefinitionMapperObj.GetObject(H_Line3DDefinition2Planes.Plane1(expr), (ICompositeNode)((ICompositeNode)node.FindNode("plane1")).Children[0]);
            plane3DDefinitionMapperObj.GetObject(H_Line3DDefinition2Planes.Plane2(expr), (ICompositeNode)((ICompositeNode)node.FindNode("plane2")).Children[0]);
        }
    }
}
