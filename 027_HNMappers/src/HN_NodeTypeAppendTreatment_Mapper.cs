/*
 * Turns an H_NodeTypeAppendTreatment record into six display nodes and passes edited node values
 * back into it. GetComposite builds, in fixed order, the edge number subtree, two part number
 * leaves, two view flags and a treatment composite that keeps the treatment's address. GetObject
 * finds the same nodes by their key suffixes, and child mappers handle the edge number and the
 * treatment in both directions.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_NodeTypeAppendTreatment_Mapper
    {
        public HN_NodeTypeAppendTreatment_Mapper()
        {
        }
        /// <summary>
        /// Every key is the caller's key, the mapper name and a suffix: with key "r" the edge node
        /// is "rHN_NodeTypeAppendTreatment_MapperEdge_nr". GetObject searches only for the
        /// suffixes.
        /// </summary>
        public unsafe INode[] GetComposite(H_NodeTypeAppendTreatment* expr, string key)
        {
            INode[] nodes = new INode[6];
            INode[] treatmentChildren;
            string textFrom, textTo;
            IntPtr treatmentPointer;
            HN_Int32Expression_Mapper hn_Int32Expression_Mapper;
            HN_NodeTypeTreatmentExpression_Mapper hn_NodeTypeTreatmentExpression_Mapper = new HN_NodeTypeTreatmentExpression_Mapper();
            hn_Int32Expression_Mapper = new HN_Int32Expression_Mapper();
            nodes[0] = new CompositeNode(key + "HN_NodeTypeAppendTreatment_Mapper" + "Edge_nr", "Edge number", hn_Int32Expression_Mapper.GetComposite(H.gdg(expr), key + "HN_NodeTypeAppendTreatment_Mapper" + "Edge_nr"));
            byte partNumber2;
            byte partNumber1 = H.ety(H.gdh(expr));
            // Each part number leaf gets the raw byte as its value and its decimal text, so 3
            // shows "3".
            nodes[1] = new LeafNode(key + "HN_NodeTypeAppendTreatment_Mapper" + "part_nr1", "Part number", H.ety(H.gdh(expr)), partNumber1.ToString());
            partNumber2 = H.etz(H.gdh(expr));
            nodes[2] = new LeafNode(key + "HN_NodeTypeAppendTreatment_Mapper" + "part_nr2", "Part number", H.etz(H.gdh(expr)), partNumber2.ToString());
            // Only a value of exactly 1 shows "True"; 0, 2 or any other value shows "False".
            if (H.ect(H.gdi(expr)) == 1)
            {
                textTo = "True";
            }
            else
            {
                textTo = "False";
            }
            nodes[3] = new LeafNode(key + "HN_NodeTypeAppendTreatment_Mapper" + "nd0", "View to the node", H.ect(H.gdi(expr)), textTo);
            if (H.ect(H.gdj(expr)) == 1)
            {
                textFrom = "True";
            }
            else
            {
                textFrom = "False";
            }
            nodes[4] = new LeafNode(key + "HN_NodeTypeAppendTreatment_Mapper" + "kn1", "View from the node", H.ect(H.gdj(expr)), textFrom);
            // The single child comes from the record reached through H.fxp, while the composite
            // keeps the pointer from H.gdk.
            treatmentChildren = new INode[1];
            treatmentChildren[0] = hn_NodeTypeTreatmentExpression_Mapper.GetComposite(H.fxp(H.gdk(expr)), key + "HN_NodeTypeAppendTreatment_Mapper" + "treatment0");
            treatmentPointer = new IntPtr((void*)H.gdk(expr));
            nodes[5] = new CompositeNode(key + "HN_NodeTypeAppendTreatment_Mapper" + "treatment0", "Treatment", treatmentPointer, treatmentChildren);
            return nodes;
        }
        public unsafe void GetObject(H_NodeTypeAppendTreatment* expr, ICompositeNode node)
        {
            HN_NodeTypeTreatmentExpression_Mapper hn_NodeTypeTreatmentExpression_Mapper = new HN_NodeTypeTreatmentExpression_Mapper();
            HN_Int32Expression_Mapper hn_Int32Expression_Mapper = new HN_Int32Expression_Mapper();
            // The pointer handed back comes from the treatment composite's first child, not from
            // the composite itself.
            IntPtr treatmentPointer = ((ICompositeNode)node.FindNode("treatment0")).Children[0].ObjectPointer;
            H.gao(H.gdk(expr), H.gew((H_NodeTypeTreatmentExpression*)treatmentPointer.ToPointer()));
            // H.fxp(H.gdk(expr)) is evaluated after H.gao has run, so the child mapper works on
            // whatever the record refers to after that call.
            hn_NodeTypeTreatmentExpression_Mapper.GetObject(H.fxp(H.gdk(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("treatment0")).Children[0]);
            hn_Int32Expression_Mapper.GetObject((ICompositeNode)node.FindNode("Edge_nr"), H.gdg(expr));
            H.fwm(H.gdh(expr), (byte)node.FindNode("part_nr1").ContainedObjectClassId, (byte)node.FindNode("part_nr2").ContainedObjectClassId);
            H.ech(H.gdi(expr), (byte)node.FindNode("nd0").ContainedObjectClassId);
            H.ech(H.gdj(expr), (byte)node.FindNode("kn1").ContainedObjectClassId);
        }
    }
}
