/*
 * Maps an H_EdgeTypeShiftPart structure to six tree nodes and back: two edge part codes, a base
 * and an insert reference, and two CoTrList lists. GetComposite reads the scalars into leaves and
 * wraps the CoTrList mapper's output in CompositeNodes. GetObject finds the nodes by the names
 * used as key suffixes (code1, code2, BaseReference, InsertReference, ctlist_plane, ctlist_ref)
 * and writes their class ids or subtrees back.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeShiftPart_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeShiftPart* expr, string key)
        {
            INode[] nodes = new INode[6];
            HN_CoTrList_Mapper bodyHN_CoTrList_Mapper = new HN_CoTrList_Mapper();

            // Both codes come from the sub-structure returned by fad, and each is read as a byte
            // through ezs or ezt.
            byte code1m_Code1 = *Module1.ezs(Module1.fad(expr));
            nodes[0] = new LeafNode(key + "HN_EdgeTypeShiftPart_Mapper" + "code1", "Code 1", (int)(*Module1.ezs(Module1.fad(expr))), code1m_Code1.ToString());
            byte code2m_Code2 = *Module1.ezt(Module1.fad(expr));
            nodes[1] = new LeafNode(key + "HN_EdgeTypeShiftPart_Mapper" + "code2", "Code 2", (int)(*Module1.ezt(Module1.fad(expr))), code2m_Code2.ToString());
            // References are 16-bit values read with Module1.eot. GetObject writes them back with
            // Module1.eou after narrowing the class id to ushort.
            ushort baseReferencem_BaseReference = Module1.eot(Module1.fae(expr));
            nodes[2] = new LeafNode(key + "HN_EdgeTypeShiftPart_Mapper" + "BaseReference", "Base reference", (int)Module1.eot(Module1.fae(expr)), baseReferencem_BaseReference.ToString());
            ushort insertReferencem_InsertReference = Module1.eot(Module1.faf(expr));
            nodes[3] = new LeafNode(key + "HN_EdgeTypeShiftPart_Mapper" + "InsertReference", "Insert reference", (int)Module1.eot(Module1.faf(expr)), insertReferencem_InsertReference.ToString());
            INode ctlist_planeHN_CoTrList_Mapper = new CompositeNode(key + "HN_EdgeTypeShiftPart_Mapper" + "ctlist_plane", "Plane list", bodyHN_CoTrList_Mapper.GetComposite(Module1.fag(expr), key + "HN_EdgeTypeShiftPart_Mapper" + "ctlist_plane", false));
            nodes[4] = ctlist_planeHN_CoTrList_Mapper;
            INode ctlist_refHN_CoTrList_Mapper = new CompositeNode(key + "HN_EdgeTypeShiftPart_Mapper" + "ctlist_ref", "Plane list", bodyHN_CoTrList_Mapper.GetComposite(Module1.fah(expr), key + "HN_EdgeTypeShiftPart_Mapper" + "ctlist_ref", false));
            nodes[5] = ctlist_refHN_CoTrList_Mapper;

            return nodes;
        }

        /// <summary>
        /// The byte casts on the codes keep only the low eight bits of the class id in an unchecked
        /// context, so for example 300 would be stored as 44.
        /// </summary>
        public unsafe void GetObject(H_EdgeTypeShiftPart* expr, ICompositeNode node)
        {
            HN_CoTrList_Mapper bodyHN_CoTrList_Mapper = new HN_CoTrList_Mapper();

            *Module1.ezs(Module1.fad(expr)) = (byte)node.FindNode("code1").ContainedObjectClassId;
            *Module1.ezt(Module1.fad(expr)) = (byte)node.FindNode("code2").ContainedObjectClassId;
            Module1.eou(Module1.fae(expr), (ushort)node.FindNode("BaseReference").ContainedObjectClassId);
            Module1.eou(Module1.faf(expr), (ushort)node.FindNode("InsertReference").ContainedObjectClassId);
            // The plane and reference lists are rebuilt in the same order GetComposite emitted
            // them, each from its own subtree.
            bodyHN_CoTrList_Mapper.GetObject((ICompositeNode)node.FindNode("ctlist_plane"), Module1.fag(expr));
            bodyHN_CoTrList_Mapper.GetObject((ICompositeNode)node.FindNode("ctlist_ref"), Module1.fah(expr));
        }
    }
}
