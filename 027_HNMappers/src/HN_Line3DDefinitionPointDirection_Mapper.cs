/*
 * Maps a line defined by a point and a direction to a node tree and back. Both parts are point
 * definitions handled by HN_Point3DDefinition_Mapper, each wrapped in its own composite. GetObject
 * stores the class value of each edited child in the record first, then lets the point mapper fill
 * the direction and then the point from those children.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_Line3DDefinitionPointDirection class mapper
    /// </summary>
    public class HN_Line3DDefinitionPointDirection_Mapper
    {
        public unsafe INode[] GetComposite(H_Line3DDefinitionPointDirection* expr, String key)
        {
            INode[] nodes = new INode[2];
            String nodeName, nodeText;
            INode[] childNodes;
            HN_Point3DDefinition_Mapper point3DDefinitionMapperObj = new HN_Point3DDefinition_Mapper();
            // Slot 0 is the direction (tail dir) and slot 1 is the point (tail punkt, shown as
            // Punkt). With key K the first name is KHN_Line3DDefinitionPointDirection_Mapperdir.
            nodeName = key + "HN_Line3DDefinitionPointDirection_Mapper" + "dir";
            nodeText = "Direction";
            childNodes = new INode[1]; ;
            childNodes[0] = point3DDefinitionMapperObj.GetComposite(H_Line3DDefinitionPointDirection.Dir(expr), key + "HN_Line3DDefinitionPointDirection_Mapper" + "dir");
            nodes[0] = new CompositeNode(nodeName, nodeText, childNodes);
            nodeName = key + "HN_Line3DDefinitionPointDirection_Mapper" + "punkt";
            nodeText = "Punkt";
            childNodes = new INode[1]; ;
            childNodes[0] = point3DDefinitionMapperObj.GetComposite(H_Line3DDefinitionPointDirection.Punkt(expr), key + "HN_Line3DDefinitionPointDirection_Mapper" + "punkt");
            nodes[1] = new CompositeNode(nodeName, nodeText, childNodes);
            return nodes;
        }
        public unsafe void GetObject(H_Line3DDefinitionPointDirection* expr, ICompositeNode node)
        {
            HN_Point3DDefinition_Mapper point3DDefinitionMapperObj = new HN_Point3DDefinition_Mapper();

            IntPtr objectPointer = ((ICompositeNode)node.FindNode("dir")).Children[0].ObjectPointer;
            // Both classes are set before either slot is filled, so the point mapper writes into
            // slots that already carry the edited classes.
            H_Line3DDefinitionPointDirection.SetDir(expr, HN_Point3DDefinition_Mapper.GetVTablePtr((H_Point3DDefinition*)((void*)objectPointer)));
            objectPointer = ((ICompositeNode)node.FindNode("punkt")).Children[0].ObjectPointer;
            H_Line3DDefinitionPointDirection.SetPunkt(expr, HN_Point3DDefinition_Mapper.GetVTablePtr((H_Point3DDefinition*)((void*)objectPointer)));
            point3DDefinitionMapperObj.GetObject(H_Line3DDefinitionPointDirection.Dir(expr), (ICompositeNode)((ICompositeNode)node.FindNode("dir")).Children[0]);
            point3DDefinitionMapperObj.GetObject(H_Line3DDefinitionPointDirection.Punkt(expr), (ICompositeNode)((ICompositeNode)node.FindNode("punkt")).Children[0]);
        }
    }
}
