/*
 * Maps a coordinate system defined by an origin and X and Y direction points to a tree of three
 * composites, and back again. Each point is reached through the Data member of a pointer field.
 * One point mapper instance is reused for all three points in both directions. Every composite
 * holds exactly one child, the point's own subtree, which GetObject reads back as Children[0].
 */
using HMerge.Base;
using System;

namespace HN_Mappers
{
    public class HN_Csys3DDefinitionXYDirection_Mapper
    {
        public unsafe INode[] GetComposite(H_Csys3DDefinitionXYDirection* expr, string key)
        {
            INode[] children = new INode[3]; 
            {
                HN_Point3DDefinition_Mapper mapper0 = new HN_Point3DDefinition_Mapper();
                // The point is wrapped in a one-element array so the Origin composite has a single
                // child, matching the Children[0] read in GetObject.
                INode[] children0 = new INode[1]; { children0[0] = mapper0.GetComposite(&(expr->m_plOrigin->Data), key + "HN_Csys3DDefinitionXYDirection_Mapper" + "origin"); }
                children[0] = new CompositeNode(key + "HN_Csys3DDefinitionXYDirection_Mapper" + "origin", "Origin", children0); //Field 1
                
                INode[] children1 = new INode[1]; { children1[0] = mapper0.GetComposite(&(expr->m_plDirectionX->Data), key + "HN_Csys3DDefinitionXYDirection_Mapper" + "directionx"); }
                children[1] = new CompositeNode(key + "HN_Csys3DDefinitionXYDirection_Mapper" + "directionx", "Direction X", children1); //Field 2
                
                INode[] children2 = new INode[1]; { children2[0] = mapper0.GetComposite(&(expr->m_plDirectionY->Data), key + "HN_Csys3DDefinitionXYDirection_Mapper" + "directiony"); }
                children[2] = new CompositeNode(key + "HN_Csys3DDefinitionXYDirection_Mapper" + "directiony", "Direction Y", children2); //Field 3
            }

            return children;
        }
        public unsafe void GetObject(H_Csys3DDefinitionXYDirection* expr, ICompositeNode node)
        {
            {
                var composite0 = node.FindNode("origin") as ICompositeNode;
                var mapper0 = new HN_Point3DDefinition_Mapper();
                IntPtr ptr0 = composite0.Children[0].ObjectPointer;
                // Copy the whole struct out of the merged child's memory before the point mapper
                // refines it. The pointer must address an H_Point3DDefinition, and reversing the
                // order would discard the mapper's changes.
                expr->m_plOrigin->Data = *((H_Point3DDefinition*)ptr0.ToPointer());
                mapper0.GetObject(&(expr->m_plOrigin->Data), composite0.Children[0] as ICompositeNode);
                
                // The X and Y directions follow the same copy-then-refine order as the origin.
                var composite1 = node.FindNode("directionx") as ICompositeNode;
                IntPtr ptr1 = composite1.Children[0].ObjectPointer;
                expr->m_plDirectionX->Data = *((H_Point3DDefinition*)ptr1.ToPointer());
                mapper0.GetObject(&(expr->m_plDirectionX->Data), composite1.Children[0] as ICompositeNode);
                
                var composite2 = node.FindNode("directiony") as ICompositeNode;
                IntPtr ptr2 = composite2.Children[0].ObjectPointer;
                expr->m_plDirectionY->Data = *((H_Point3DDefinition*)ptr2.ToPointer());
                mapper0.GetObject(&(expr->m_plDirectionY->Data), composite2.Children[0] as ICompositeNode);
            }
        }
    }
}
