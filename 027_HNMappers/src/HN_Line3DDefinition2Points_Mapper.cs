/*
 * Maps a line defined by two points to a node tree and back. GetComposite builds one composite per
 * point, each holding the tree HN_Point3DDefinition_Mapper makes for it. GetObject reads that
 * shape back: for each point it stores the class value GetVTablePtr reads from the edited child
 * object, then lets the point mapper fill the record's point from that child.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinition2Points class mapper
    /// </summary>
    public class HN_Line3DDefinition2Points_Mapper
    {
        public unsafe INode[] GetComposite(H_Line3DDefinition2Points* expr, String key)
        {
            INode[] nodes = new INode[2];
            String nodeName, nodeText;
            INode[] childNodes;
            HN_Point3DDefinition_Mapper point3DDefinitionMapperObj = new HN_Point3DDefinition_Mapper();
            // The first point comes from Point0 and is named point0 but shown as Point 1. The
            // second comes from Point2 and is named point2. With key K the first name is
            // KHN_Line3DDefinition2Points_Mapperpoint0.
            nodeName = key + "HN_Line3DDefinition2Points_Mapper" + "point0";
            nodeText = "Point 1";
            childNodes = new INode[1]; ;
            childNodes[0] = point3DDefinitionMapperObj.GetComposite(H_Line3DDefinition2Points.Point0(expr), key + "HN_Line3DDefinition2Points_Mapper" + "point0");
            nodes[0] = new CompositeNode(nodeName, nodeText, childNodes);
            nodeName = key + "HN_Line3DDefinition2Points_Mapper" + "point2";
            nodeText = "Point 2";
            childNodes = new INode[1]; ;
            childNodes[0] = point3DDefinitionMapperObj.GetComposite(H_Line3DDefinition2Points.Point2(expr), key + "HN_Line3DDefinition2Points_Mapper" + "point2");
            nodes[1] = new CompositeNode(nodeName, nodeText, childNodes);
            return nodes;
        }
        public unsafe void GetObject(H_Line3DDefinition2Points* expr, ICompositeNode node)
        {
            HN_Point3DDefinition_Mapper point3DDefinitionMapperObj = new HN_Point3DDefinition_Mapper();

            IntPtr objectPointer = ((ICompositeNode)node.FindNode("point0")).Children[0].ObjectPointer;
            // Both classes are stored before either point is filled, so the point mapper writes
            // into slots that already carry the edited classes.
            H_Line3DDefinition2Points.SetPoint0(expr, HN_Point3DDefinition_Mapper.GetVTablePtr((H_Point3DDefinition*)((void*)objectPointer)));
            objectPointer = ((ICompositeNode)node.FindNode("point2")).Children[0].ObjectPointer;
            H_Line3DDefinition2Points.SetPoint2(expr, HN_Point3DDefinition_Mapper.GetVTablePtr((H_Point3DDefinition*)((void*)objectPointer)));
            point3DDefinitionMapperObj.GetObject(H_Line3DDefinition2Points.Point0(expr), (ICompositeNode)((ICompositeNode)node.FindNode("point0")).Children[0]);
            point3DDefinitionMapperObj.GetObject(H_Line3DDefinition2Points.Point2(expr), (ICompositeNode)((ICompositeNode)node.FindNode("point2")).Children[0]);
        }
    }
}
