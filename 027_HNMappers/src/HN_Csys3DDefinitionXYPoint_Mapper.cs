/*
 * Maps a coordinate system fixed by an origin and two points, for X and Y, to three single-child
 * composites, and writes merged trees back. GetComposite reaches each point through the Data
 * member of its pointer field. GetObject copies each merged point struct whole, then lets the
 * shared point mapper refine it.
 */
using HMerge.Base;
using System;

namespace HN_Mappers
{
    public class HN_Csys3DDefinitionXYPoint_Mapper
    {
        public unsafe INode[] GetComposite(H_Csys3DDefinitionXYPoint* expr, string key)
        {
            INode[] children = new INode[3]; 
            {
                HN_Point3DDefinition_Mapper mapper0 = new HN_Point3DDefinition_Mapper();
                // The suffix "origon" is spelled this way both here and in the FindNode call in
                // GetObject, so any rename has to change both.
                INode[] children0 = new INode[1]; { children0[0] = mapper0.GetComposite(&(expr->m_plOrigin->Data), key + "HN_Csys3DDefinitionXYPoint_Mapper" + "origon"); }
                children[0] = new CompositeNode(key + "HN_Csys3DDefinitionXYPoint_Mapper" + "origon", "Origin", children0); //Field 1
                
                INode[] children1 = new INode[1]; { children1[0] = mapper0.GetComposite(&(expr->m_plPunktX->Data), key + "HN_Csys3DDefinitionXYPoint_Mapper" + "punktx"); }
                children[1] = new CompositeNode(key + "HN_Csys3DDefinitionXYPoint_Mapper" + "punktx", "Punkt X", children1); //Field 2
                
                INode[] children2 = new INode[1]; { children2[0] = mapper0.GetComposite(&(expr->m_plPunktY->Data), key + "HN_Csys3DDefinitionXYPoint_Mapper" + "punkty"); }
                children[2] = new CompositeNode(key + "HN_Csys3DDefinitionXYPoint_Mapper" + "punkty", "Punkt Y", children2); //Field 3
            }

            return children;
        }
        public unsafe void GetObject(H_Csys3DDefinitionXYPoint* expr, ICompositeNode node)
        {
            {
                var composite0 = node.FindNode("origon") as ICompositeNode;
                var mapper0 = new HN_Point3DDefinition_Mapper();
                IntPtr ptr0 = composite0.Children[0].ObjectPointer;
                // The pointer from the merged child must address an H_Point3DDefinition. The raw
                // copy comes first so that it does not overwrite the refinement on the next line.
                expr->m_plOrigin->Data = *((H_Point3DDefinition*)ptr0.ToPointer());
                mapper0.GetObject(&(expr->m_plOrigin->Data), composite0.Children[0] as ICompositeNode);
                
                // Punkt X and Punkt Y follow the origin's pattern and reuse the mapper0 created
                // for it.
                var composite1 = node.FindNode("punktx") as ICompositeNode;
                IntPtr ptr1 = composite1.Children[0].ObjectPointer;
                expr->m_plPunktX->Data = *((H_Point3DDefinition*)ptr1.ToPointer());
                mapper0.GetObject(&(expr->m_plPunktX->Data), composite1.Children[0] as ICompositeNode);
                
                var composite2 = node.FindNode("punkty") as ICompositeNode;
                IntPtr ptr2 = composite2.Children[0].ObjectPointer;
                expr->m_plPunktY->Data = *((H_Point3DDefinition*)ptr2.ToPointer());
                mapper0.GetObject(&(expr->m_plPunktY->Data), composite2.Children[0] as ICompositeNode);
            }
        }
    }
}
