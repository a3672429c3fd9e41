/*
 * Maps a cylinder-tangent line definition to a node tree and back. The line has four parts: a
 * plane, a line, a radius and a point. GetComposite gives the plane, line and point one composite
 * each, holding the sub-mapper's single tree, while the radius composite holds whatever array
 * HN_DblExpression_Mapper returns. GetObject first updates the record's plane, point and line
 * slots from the edited child objects, then writes the radius. Only after that does it let each
 * sub-mapper fill its slot from the matching child. Lookups go by the field tails plane, line,
 * radius and point.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinitionCylinderTangent class mapper
    /// </summary>
    public class HN_Line3DDefinitionCylinderTangent_Mapper
    {
        public unsafe INode[] GetComposite(H_Line3DDefinitionCylinderTangent* expr, String key)
        {
            // The order is plane, line, radius, point; GetObject finds each part by name, not by
            // this position.
            INode[] nodes = new INode[4];
            String nodeName, nodeText;
            INode[] childNodes;
            HN_Plane3DDefinition_Mapper plane3DDefinitionMapperObj = new HN_Plane3DDefinition_Mapper();
            HN_Line3DDefinition_Mapper line3DDefinitionMapperObj = new HN_Line3DDefinition_Mapper();
            HN_Point3DDefinition_Mapper point3DDefinitionMapperObj = new HN_Point3DDefinition_Mapper();
            HN_DblExpression_Mapper dblExpressionMapperObj = new HN_DblExpression_Mapper();
            childNodes = new INode[1]; ;
            childNodes[0] = plane3DDefinitionMapperObj.GetComposite(H_Line3DDefinitionCylinderTangent.Plane(expr), key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "plane");
            nodes[0] = new CompositeNode(key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "plane", "Plane", childNodes);
            childNodes = new INode[1]; ;
            childNodes[0] = line3DDefinitionMapperObj.GetComposite(H_Line3DDefinitionCylinderTangent.Line(expr), key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "line");
            nodes[1] = new CompositeNode(key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "line", "Line", childNodes);
            nodeName = key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "radius";
            nodeText = "Radius";
            // Unlike the other three, the radius composite is not wrapped around a single child:
            // its children are the double mapper's nodes directly. That is why GetObject hands the
            // radius node itself, not Children[0], to the double mapper.
            nodes[2] = new CompositeNode(nodeName, nodeText, dblExpressionMapperObj.GetComposite(H_Line3DDefinitionCylinderTangent.Radius(expr), key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "radius"));
            childNodes = new INode[1]; ;
            childNodes[0] = point3DDefinitionMapperObj.GetComposite(H_Line3DDefinitionCylinderTangent.Point(expr), key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "point");
            nodes[3] = new CompositeNode(key + "HN_Line3DDefinitionCylinderTangent_Mapper" + "point", "Point", childNodes);
            return nodes;
        }
        public unsafe void GetObject(H_Line3DDefinitionCylinderTangent* expr, ICompositeNode node)
        {
            HN_Plane3DDefinition_Mapper plane3DDefinitionMapperObj = new HN_Plane3DDefinition_Mapper();
            HN_Point3DDefinition_Mapper point3DDefinitionMapperObj = new HN_Point3DDefinition_Mapper();
            HN_Line3DDefinition_Mapper line3DDefinitionMapperObj = new HN_Line3DDefinition_Mapper();
            HN_DblExpression_Mapper dblExpressionMapperObj = new HN_DblExpression_Mapper();

            // The plane and the point go through their mappers' SetObjectPointer with the record
            // slot and the edited object. The line instead goes through SetLine with the class
            // value that GetVTablePtr reads from the edited line.
            IntPtr objectPointer = ((ICompositeNode)node.FindNode("plane")).Children[0].ObjectPointer;
            HN_Plane3DDefinition_Mapper.SetObjectPointer(H_Line3DDefinitionCylinderTangent.Plane(expr), (H_Plane3DDefinition*)((void*)objectPointer));
            objectPointer = ((ICompositeNode)node.FindNode("point")).Children[0].ObjectPointer;
            HN_Point3DDefinition_Mapper.SetObjectPointer(H_Line3DDefinitionCylinderTangent.Point(expr), (H_Point3DDefinition*)((void*)objectPointer));
            objectPointer = ((ICompositeNode)node.FindNode("line")).Children[0].ObjectPointer;
            H_Line3DDefinitionCylinderTangent.SetLine(expr, HN_Line3DDefinition_Mapper.GetVTablePtr((H_Line3DDefinition*)((void*)objectPointer)));
            // The double mapper takes the node first and the record slot second, which is the
            // reverse of the argument order used by the other mappers here.
            dblExpressionMapperObj.GetObject((ICompositeNode)node.FindNode("radius"), H_Line3DDefinitionCylinderTangent.Radius(expr));
            // The fills run only after all three slots are set, in the order plane, point, line,
            // each from Children[0] of its composite.
            plane3DDefinitionMapperObj.GetObject(H_Line3DDefinitionCylinderTangent.Plane(expr), (ICompositeNode)((ICompositeNode)node.FindNode("plane")).Children[0]);
            point3DDefinitionMapperObj.GetObject(H_Line3DDefinitionCylinderTangent.Point(expr), (ICompositeNode)((ICompositeNode)node.FindNode("point")).Children[0]);
            line3DDefinitionMapperObj.GetObject(H_Line3DDefinitionCylinderTangent.Line(expr), (ICompositeNode)((ICompositeNode)node.FindNode("line")).Children[0]);
        }
    }
}
