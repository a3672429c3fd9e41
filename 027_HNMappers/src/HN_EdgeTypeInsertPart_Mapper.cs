/*
 * Flattens an H_EdgeTypeInsertPart structure into a fixed array of 27 display nodes. Scalar fields
 * become LeafNodes: edge part codes, references, integer flags, reference point, text height and
 * link type. Most of these leaves carry both the numeric value and its text form. Nested data goes
 * to the matching child mapper, and the result is wrapped in a CompositeNode. This covers the
 * article number, surface finish, the two CoTrList lists, folding edges, cross sections and the
 * old part end. Every key is the caller's key plus the mapper name plus a field name.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeInsertPart_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeInsertPart* expr, string key)
        {
            // Indices 0 to 26 are each filled exactly once below, so the array size must change
            // with any added or removed field.
            INode[] nodes = new INode[27];
            HN_CoTrList_Mapper bodyHN_CoTrList_Mapper = new HN_CoTrList_Mapper();
            HN_DbTypeIdExpression_Mapper bodyHN_DbTypeIdExpression_Mapper = new HN_DbTypeIdExpression_Mapper();
            HN_FoldingExpressionList_Mapper bodyHN_FoldingExpressionList_Mapper = new HN_FoldingExpressionList_Mapper();
            HN_CrossSectionExpressionList_Mapper bodyHN_CrossSectionExpressionList_Mapper = new HN_CrossSectionExpressionList_Mapper();
            HN_EdgeTypeAlternativePartEnd_Mapper bodyHN_EdgeTypeAlternativePartEnd_Mapper = new HN_EdgeTypeAlternativePartEnd_Mapper();

            // Each code pair is read through the same two accessors, ezs for the first code and
            // ezt for the second. They are applied to different sub-structures: exe for this edge,
            // exf for the opposite edge and, further down, ext for the linked edge.
            byte code1m_Code1 = *Module1.ezs(Module1.exe(expr));
            nodes[0] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "Code1", "Edge part code 1", (int)(*Module1.ezs(Module1.exe(expr))), code1m_Code1.ToString());
            byte code2m_Code2 = *Module1.ezt(Module1.exe(expr));
            nodes[1] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "Code2", "Edge part code 2", (int)(*Module1.ezt(Module1.exe(expr))), code2m_Code2.ToString());
            byte oppCode1m_OppCode1 = *Module1.ezs(Module1.exf(expr));
            nodes[2] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "OppCode1", "Opposite Edge part code 1", (int)(*Module1.ezs(Module1.exf(expr))), oppCode1m_OppCode1.ToString());
            byte oppCode2m_OppCode2 = *Module1.ezt(Module1.exf(expr));
            nodes[3] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "OppCode2", "Opposite Edge part code 2", (int)(*Module1.ezt(Module1.exf(expr))), oppCode2m_OppCode2.ToString());
            // References are 16-bit values read through Module1.eot. They are widened to int for
            // the leaf's number, and the same ushort is turned into text for display.
            ushort baseReferencem_BaseReference = Module1.eot(Module1.exm(expr));
            nodes[4] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "BaseReference", "Base reference", (int)Module1.eot(Module1.exm(expr)), baseReferencem_BaseReference.ToString());
            ushort insertReferencem_InsertReference = Module1.eot(Module1.exi(expr));
            nodes[5] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "InsertReference", "Insert reference", (int)Module1.eot(Module1.exi(expr)), insertReferencem_InsertReference.ToString());
            // Integer flags from Module1.ect are shown as their raw number, so a stored 1 is
            // displayed as "1" rather than True.
            int miroredm_mirror = Module1.ect(Module1.exj(expr));
            nodes[6] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "mirror", "Mirror", Module1.ect(Module1.exj(expr)), miroredm_mirror.ToString());
            int bTryToMergem_bTryToMerge = Module1.ect(Module1.exs(expr));
            nodes[7] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "bTryToMerge", "Try to merge", Module1.ect(Module1.exs(expr)), bTryToMergem_bTryToMerge.ToString());
            // HN_ArticleExpression_Mapper.GetComposite is called statically, unlike the other
            // child mappers, which are instantiated at the top of the method.
            INode artnumberHN_ArticleExpression_Mapper = new CompositeNode(key + "HN_EdgeTypeInsertPart_Mapper" + "artnumber", "Article number", HN_ArticleExpression_Mapper.GetComposite(Module1.exg(expr), key + "HN_EdgeTypeInsertPart_Mapper" + "artnumber"));
            nodes[8] = artnumberHN_ArticleExpression_Mapper;
            ushort articleReferencem_ArticleNumberReference = Module1.eot(Module1.exn(expr));
            nodes[9] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "ArticleNumberReference", "Article number reference", (int)Module1.eot(Module1.exn(expr)), articleReferencem_ArticleNumberReference.ToString());
            int firstm_FromArticle = Module1.ect(Module1.exo(expr));
            nodes[10] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "FromArticle", "From article", Module1.ect(Module1.exo(expr)), firstm_FromArticle.ToString());
            byte referencePointm_reference_point = *Module1.eze(Module1.exp(expr));
            nodes[11] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "reference_point", "Reference point", (int)(*Module1.eze(Module1.exp(expr))), referencePointm_reference_point.ToString());
            // Text height is a double, so this leaf uses the constructor taking the value alone
            // with no separate display string.
            double textheightm_text_height = *Module1.exq(expr);
            nodes[12] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "text_height", "Text height", textheightm_text_height);
            int relativem_relativ = Module1.ect(Module1.exr(expr));
            nodes[13] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "relativ", "Relative", Module1.ect(Module1.exr(expr)), relativem_relativ.ToString());
            // Both CoTrList calls pass false as the third argument, as the sheet metal and shift
            // part mappers do.
            INode ctlist_planeHN_CoTrList_Mapper = new CompositeNode(key + "HN_EdgeTypeInsertPart_Mapper" + "ctlist_plane", "Plane list", bodyHN_CoTrList_Mapper.GetComposite(Module1.exx(expr), key + "HN_EdgeTypeInsertPart_Mapper" + "ctlist_plane", false));
            nodes[14] = ctlist_planeHN_CoTrList_Mapper;
            INode ctlist_refHN_CoTrList_Mapper = new CompositeNode(key + "HN_EdgeTypeInsertPart_Mapper" + "ctlist_ref", "Reference list", bodyHN_CoTrList_Mapper.GetComposite(Module1.exy(expr), key + "HN_EdgeTypeInsertPart_Mapper" + "ctlist_ref", false));
            nodes[15] = ctlist_refHN_CoTrList_Mapper;
            // The folding list mapper returns a single INode, so it is wrapped in a one-element
            // array that becomes the children of the Edges composite. Cross sections follow the
            // same pattern.
            INode[] edgedHN_FoldingExpressionList_Mapper = new INode[1];
            edgedHN_FoldingExpressionList_Mapper[0] = bodyHN_FoldingExpressionList_Mapper.GetComposite(Module1.exz(expr), key + "HN_EdgeTypeInsertPart_Mapper" + "edged");
            INode edgesHN_FoldingExpressionList_Mapper = new CompositeNode(key + "HN_EdgeTypeInsertPart_Mapper" + "edged", "Edges", edgedHN_FoldingExpressionList_Mapper);
            nodes[16] = edgesHN_FoldingExpressionList_Mapper;
            INode[] sectionsHN_CrossSectionExpressionList_Mapper = new INode[1];
            sectionsHN_CrossSectionExpressionList_Mapper[0] = bodyHN_CrossSectionExpressionList_Mapper.GetComposite(Module1.eya(expr), key + "HN_EdgeTypeInsertPart_Mapper" + "sections");
            INode sectionsHN_CrossSectionExpressionList_Mapper2 = new CompositeNode(key + "HN_EdgeTypeInsertPart_Mapper" + "sections", "Sections", sectionsHN_CrossSectionExpressionList_Mapper);
            nodes[17] = sectionsHN_CrossSectionExpressionList_Mapper2;
            // The surrounding value is read as an int, but this leaf is built from its text form
            // only.
            int m_iSurroundingm_iSurrounding = *Module1.exw(expr);
            nodes[18] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_iSurrounding", "Is surrounding", m_iSurroundingm_iSurrounding.ToString());
            INode m_OldPartEndHN_EdgeTypeAlternativePartEnd_Mapper = new CompositeNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_OldPartEnd", "Old part end", bodyHN_EdgeTypeAlternativePartEnd_Mapper.GetComposite(Module1.eyb(expr), key + "HN_EdgeTypeInsertPart_Mapper" + "m_OldPartEnd"));
            nodes[19] = m_OldPartEndHN_EdgeTypeAlternativePartEnd_Mapper;
            byte m_LinkedEdge1m_LinkedEdge1 = *Module1.ezs(Module1.ext(expr));
            nodes[20] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_LinkedEdge1", "Linked edge code 1", (int)(*Module1.ezs(Module1.ext(expr))), m_LinkedEdge1m_LinkedEdge1.ToString());
            byte m_LinkedEdge2m_LinkedEdge2 = *Module1.ezt(Module1.ext(expr));
            nodes[21] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_LinkedEdge2", "Linked edge code 2", (int)(*Module1.ezt(Module1.ext(expr))), m_LinkedEdge2m_LinkedEdge2.ToString());
            // Only the first byte of the flag is read. Any nonzero value displays as "True" and
            // zero as "False".
            string m_bStaticsRelevantm_bStaticsRelevant = (*(byte*)Module1.exu(expr) != 0).ToString();
            nodes[22] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_bStaticsRelevant", "Statics relevant", m_bStaticsRelevantm_bStaticsRelevant);
            int m_eLinkTypem_eLinkType = (int)(*Module1.exv(expr));
            nodes[23] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_eLinkType", "Link type", (int)(*Module1.exv(expr)), m_eLinkTypem_eLinkType.ToString());
            // This child key has a dot before the field name
            // ("HN_EdgeTypeInsertPart_Mapper.surface_finish"), whereas the parent key is plain
            // concatenation.
            INode surface_finishHN_DbTypeIdExpression_Mapper = new CompositeNode(key + "HN_EdgeTypeInsertPart_Mapper" + "surface_finish", "Surface finish", bodyHN_DbTypeIdExpression_Mapper.GetComposite(Module1.exh(expr), key + "HN_EdgeTypeInsertPart_Mapper.surface_finish"));
            nodes[24] = surface_finishHN_DbTypeIdExpression_Mapper;
            int m_FirstShellInsidem_FirstShellInside = Module1.ect(Module1.exl(expr));
            nodes[25] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_FirstShellInside", "First shell inside", Module1.ect(Module1.exl(expr)), m_FirstShellInsidem_FirstShellInside.ToString());
            int m_bDisplayInto3DFrameworkm_bDisplayInto3DFramework = Module1.ect(Module1.exk(expr));
            nodes[26] = new LeafNode(key + "HN_EdgeTypeInsertPart_Mapper" + "m_bDisplayInto3DFramework", "Display Into 3D Framework", Module1.ect(Module1.exk(expr)), m_bDisplayInto3DFrameworkm_bDisplayInto3DFramework.ToString());

            return nodes;
        }
    }
}
