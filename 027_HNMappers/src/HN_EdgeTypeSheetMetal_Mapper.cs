/*
 * Converts an H_EdgeTypeSheetMetal structure to ten tree nodes, and writes an edited tree back
 * into it. GetComposite reads the own and opposite edge part codes, a surface finish id and a
 * surrounding value as leaves. The corner list, thickness and the two CoTrList lists go to child
 * mappers, whose output is wrapped in CompositeNodes. GetObject reverses this: it finds each node
 * by the field name used as its key suffix. It then writes the node's ContainedObjectClassId into
 * the matching field, or passes the subtree back to the same child mapper. Renaming a key suffix
 * in one method needs the same change in the other.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeSheetMetal_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeSheetMetal* expr, string key)
        {
            INode[] nodes = new INode[10];
            HN_EdeTypeSheetMetalCornerList_Mapper bodyHN_EdeTypeSheetMetalCornerList_Mapper = new HN_EdeTypeSheetMetalCornerList_Mapper();
            HN_DblExpression_Mapper bodyHN_DblExpression_Mapper = new HN_DblExpression_Mapper();
            HN_CoTrList_Mapper bodyHN_CoTrList_Mapper = new HN_CoTrList_Mapper();

            // The own codes come from the sub-structure returned by euy and the opposite codes
            // from euz, each read through ezs for code 1 and ezt for code 2.
            byte code1m_Code1 = *Module1.ezs(Module1.euy(expr));
            nodes[0] = new LeafNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "Code1", "Edge part code 1", (int)(*Module1.ezs(Module1.euy(expr))), code1m_Code1.ToString());
            byte code2m_Code2 = *Module1.ezt(Module1.euy(expr));
            nodes[1] = new LeafNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "Code2", "Edge part code 2", (int)(*Module1.ezt(Module1.euy(expr))), code2m_Code2.ToString());
            byte OppCode1m_OppCode1 = *Module1.ezs(Module1.euz(expr));
            nodes[2] = new LeafNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "OppCode1", "Edge part code 1", (int)(*Module1.ezs(Module1.euz(expr))), OppCode1m_OppCode1.ToString());
            byte OppCode2m_OppCode2 = *Module1.ezt(Module1.euz(expr));
            nodes[3] = new LeafNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "OppCode2", "Edge part code 2", (int)(*Module1.ezt(Module1.euz(expr))), OppCode2m_OppCode2.ToString());
            // The corner list mapper returns one INode, so it is placed in a one-element array
            // that serves as the children of the Corner list composite.
            INode[] m_CornerListHN_EdeTypeSheetMetalCornerList_Mapper = new INode[1];
            m_CornerListHN_EdeTypeSheetMetalCornerList_Mapper[0] = bodyHN_EdeTypeSheetMetalCornerList_Mapper.GetComposite(Module1.evd(expr), key + "HN_EdgeTypeSheetMetal_Mapper" + "corner_list");
            INode corner_listHN_EdeTypeSheetMetalCornerList_Mapper = new CompositeNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "corner_list", "Corner list", m_CornerListHN_EdeTypeSheetMetalCornerList_Mapper);
            nodes[4] = corner_listHN_EdeTypeSheetMetalCornerList_Mapper;
            INode m_thicknessHN_DblExpression_Mapper = new CompositeNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "thickness", "Thickness", bodyHN_DblExpression_Mapper.GetComposite(Module1.eva(expr), key + "HN_EdgeTypeSheetMetal_Mapper" + "thickness"));
            nodes[5] = m_thicknessHN_DblExpression_Mapper;
            // The surface finish id is read through evb and then esj, and GetObject writes it back
            // through the same path with Module1.dzl.
            int surface_finishm_SurfaceFinish = (int)Module1.edg(Module1.esj(Module1.evb(expr)));
            nodes[6] = new LeafNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "surface_finish", "Surface finish", (int)Module1.edg(Module1.esj(Module1.evb(expr))), surface_finishm_SurfaceFinish.ToString());
            INode ctlist_planeHN_CoTrList_Mapper = new CompositeNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "ctlist_plane", "Ctlist plane", bodyHN_CoTrList_Mapper.GetComposite(Module1.eve(expr), key + "HN_EdgeTypeSheetMetal_Mapper" + "ctlist_plane", false));
            nodes[7] = ctlist_planeHN_CoTrList_Mapper;
            INode ctlist_refHN_CoTrList_Mapper = new CompositeNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "ctlist_ref", "Ctlist reference", bodyHN_CoTrList_Mapper.GetComposite(Module1.evf(expr), key + "HN_EdgeTypeSheetMetal_Mapper" + "ctlist_ref", false));
            nodes[8] = ctlist_refHN_CoTrList_Mapper;
            // The int read here is shown as text, while the leaf's number is read again from the
            // same pointer. GetObject stores the class id back into this int without a cast.
            int isSurroundingm_isSurrounding = *Module1.evc(expr);
            nodes[9] = new LeafNode(key + "HN_EdgeTypeSheetMetal_Mapper" + "isSurrounding", "Surface finish", *Module1.evc(expr), isSurroundingm_isSurrounding.ToString());

            return nodes;
        }

        /// <summary>
        /// Expects a tree carrying the names Code1, Code2, OppCode1, OppCode2, corner_list,
        /// thickness, surface_finish, ctlist_plane, ctlist_ref and isSurrounding, matching the
        /// suffixes GetComposite gives its keys.
        /// </summary>
        public unsafe void GetObject(H_EdgeTypeSheetMetal* expr, ICompositeNode node)
        {
            HN_EdeTypeSheetMetalCornerList_Mapper bodyHN_EdeTypeSheetMetalCornerList_Mapper = new HN_EdeTypeSheetMetalCornerList_Mapper();
            HN_DblExpression_Mapper bodyHN_DblExpression_Mapper = new HN_DblExpression_Mapper();
            HN_CoTrList_Mapper bodyHN_CoTrList_Mapper = new HN_CoTrList_Mapper();

            *Module1.ezs(Module1.euy(expr)) = (byte)node.FindNode("Code1").ContainedObjectClassId;
            *Module1.ezt(Module1.euy(expr)) = (byte)node.FindNode("Code2").ContainedObjectClassId;
            *Module1.ezs(Module1.euz(expr)) = (byte)node.FindNode("OppCode1").ContainedObjectClassId;
            *Module1.ezt(Module1.euz(expr)) = (byte)node.FindNode("OppCode2").ContainedObjectClassId;
            // Argument order differs by mapper: the corner list mapper takes the native pointer
            // first, while the double-expression and CoTrList mappers take the node first.
            bodyHN_EdeTypeSheetMetalCornerList_Mapper.GetObject(Module1.evd(expr), (ICompositeNode)node.FindNode("corner_list"));
            bodyHN_DblExpression_Mapper.GetObject((ICompositeNode)node.FindNode("thickness"), Module1.eva(expr));
            // The class id is narrowed to ushort, and the esj result is cast to H_DbId* before it
            // is handed to Module1.dzl.
            Module1.dzl((H_DbId*)Module1.esj(Module1.evb(expr)), (ushort)node.FindNode("surface_finish").ContainedObjectClassId);
            bodyHN_CoTrList_Mapper.GetObject((ICompositeNode)node.FindNode("ctlist_plane"), Module1.eve(expr));
            bodyHN_CoTrList_Mapper.GetObject((ICompositeNode)node.FindNode("ctlist_ref"), Module1.evf(expr));
            *Module1.evc(expr) = node.FindNode("isSurrounding").ContainedObjectClassId;
        }
    }
}
