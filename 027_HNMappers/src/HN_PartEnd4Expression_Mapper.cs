/*
 * Converts an H_PartEnd4Expression into seven composite nodes, six planes and one end dimension,
 * and writes an edited tree back into it. GetComposite reads each field through gie to gik and
 * wraps the one node its sub-mapper returns in a labelled CompositeNode. GetObject finds the
 * wrappers by tag and writes each child's ObjectPointer, passed through foh or gjk, with the
 * setters gjs to gjy. It then recurses through the accessors into the sub-mappers. The seven tags
 * tie the two methods together and must match exactly.
 */
using System;
using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    public class HN_PartEnd4Expression_Mapper
    {
        public HN_PartEnd4Expression_Mapper() {
        }

        /// <summary>
        /// The array always has seven entries in this order: separator, lvt notch plane,
        /// nplane_l_lvt, nplane_l_rvt, rvt notch plane, right plane, dimension.
        /// </summary>
        public unsafe INode[] GetComposite(H_PartEnd4Expression* expr, string key)
        {
            INode[] nodes = new INode[7];
            
			HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression1;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression2;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression3;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression4;
            
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression5;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression6;
			HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            INode[] nodeArray = new INode[1];
            // Each accessor returns a pointer to the field's pointer. The dereferenced address is
            // passed as a long to the plane mapper, together with the wrapper's key.
            pH_NodeTypePlane3Expression6 = Module1.gie(expr);
            // With key "x" the key here is "xHN_PartEnd4Expression_Mapperseparating_plane", and
            // the wrapper on the next line uses the same string.
            nodeArray[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression6), key + nameof(HN_PartEnd4Expression_Mapper) + "separating_plane");
            nodes[0] = new CompositeNode(key + nameof(HN_PartEnd4Expression_Mapper) + "separating_plane", "Separator", nodeArray);

            INode[] nodeArray1 = new INode[1];
            pH_NodeTypePlane3Expression5 = Module1.gif(expr);
            // Notch planes come in an lvt and an rvt variant, each with its own tag, accessor and
            // setter.
            nodeArray1[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression5), key + nameof(HN_PartEnd4Expression_Mapper) + "notch_plane_lvt");
            nodes[1] = new CompositeNode(key + nameof(HN_PartEnd4Expression_Mapper) + "notch_plane_lvt", "Lvt notch plane", nodeArray1);

            INode[] nodeArray2 = new INode[1];
            pH_NodeTypePlane3Expression4 = Module1.gig(expr);
            nodeArray2[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression4), key + nameof(HN_PartEnd4Expression_Mapper) + "nplane_l_lvt");
            nodes[2] = new CompositeNode(key + nameof(HN_PartEnd4Expression_Mapper) + "nplane_l_lvt", "Lvt plane", nodeArray2);

            INode[] nodeArray3 = new INode[1];
            pH_NodeTypePlane3Expression3 = Module1.gih(expr);
            nodeArray3[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression3), key + nameof(HN_PartEnd4Expression_Mapper) + "nplane_l_rvt");
            nodes[3] = new CompositeNode(key + nameof(HN_PartEnd4Expression_Mapper) + "nplane_l_rvt", "Rvt plane", nodeArray3);

            INode[] nodeArray4 = new INode[1];
            pH_NodeTypePlane3Expression2 = Module1.gii(expr);
            nodeArray4[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression2), key + nameof(HN_PartEnd4Expression_Mapper) + "notch_plane_rvt");
            nodes[4] = new CompositeNode(key + nameof(HN_PartEnd4Expression_Mapper) + "notch_plane_rvt", "Rvt noch plane", nodeArray4);

            INode[] nodeArray5 = new INode[1];
            pH_NodeTypePlane3Expression1 = Module1.gij(expr);
            // Only the right node plane keeps a CamelCase tag, and GetObject looks it up with that
            // exact spelling.
            nodeArray5[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression1), key + nameof(HN_PartEnd4Expression_Mapper) + "NodePlaneRight");
            nodes[5] = new CompositeNode(key + nameof(HN_PartEnd4Expression_Mapper) + "NodePlaneRight", "Right plane", nodeArray5);

            INode[] nodeArray6 = new INode[1];
            // The final slot goes through the end-dimension mapper rather than the shared plane
            // mapper.
            pH_NodeTypeEndDimensionExpression = Module1.gik(expr);
            nodeArray6[0] = mapper1.GetComposite((long)(*pH_NodeTypeEndDimensionExpression), key + nameof(HN_PartEnd4Expression_Mapper) + "dimension");
            nodes[6] = new CompositeNode(key + nameof(HN_PartEnd4Expression_Mapper) + "dimension", "Dimension", nodeArray6);

            return nodes;
        }

        /// <summary>
        /// All seven tags must name composites with at least one child, as GetComposite creates
        /// them. Otherwise the as cast yields null and the Children access throws
        /// NullReferenceException.
        /// </summary>
        public unsafe void GetObject(H_PartEnd4Expression* expr, ICompositeNode node)
        {   
            HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression2;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression10;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression11;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression12;
            IntPtr iptr;
            IntPtr iptr1;
            IntPtr iptr2;
            IntPtr iptr3;
            IntPtr iptr4;
            IntPtr iptr5;
            IntPtr iptr6;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression13;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression14;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression15;
            
            // In phase one, each child's ObjectPointer is cast to the slot's pointer type, passed
            // through foh, and stored into expr by that slot's setter, gjs through gjx for the six
            // planes.
            iptr = (node.FindNode("separating_plane") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjs(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            iptr1 = (node.FindNode("notch_plane_lvt") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjt(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr1.ToPointer()));

            iptr2 = (node.FindNode("nplane_l_lvt") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gju(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr2.ToPointer()));

            iptr3 = (node.FindNode("nplane_l_rvt") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjv(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr3.ToPointer()));

            iptr4 = (node.FindNode("notch_plane_rvt") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjw(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr4.ToPointer()));

            iptr5 = (node.FindNode("NodePlaneRight") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjx(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr5.ToPointer()));

            // The dimension pointer goes through gjk, not foh, before gjy stores it.
            iptr6 = (node.FindNode("dimension") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjy(expr, Module1.gjk((H_NodeTypeEndDimensionExpression*)iptr6.ToPointer()));

            // Phase two starts only after all seven setters, so each accessor read here already
            // reflects what was stored. Each slot is reinterpreted as a 64-bit integer for the
            // sub-mapper's long overload.
            pH_NodeTypePlane3Expression15 = (H_NodeTypePlane3Expression**)Module1.gie(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression15, (ICompositeNode)(node.FindNode("separating_plane") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression14 = (H_NodeTypePlane3Expression**)Module1.gif(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression14, (ICompositeNode)(node.FindNode("notch_plane_lvt") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression13 = (H_NodeTypePlane3Expression**)Module1.gig(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression13, (ICompositeNode)(node.FindNode("nplane_l_lvt") as ICompositeNode).Children[0]);
            // The pairing of accessor to tag must mirror GetComposite: gih goes with nplane_l_rvt,
            // gii with notch_plane_rvt, and gij with NodePlaneRight.
            pH_NodeTypePlane3Expression12 = Module1.gih(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression12, (ICompositeNode)(node.FindNode("nplane_l_rvt") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression11 = Module1.gii(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression11, (ICompositeNode)(node.FindNode("notch_plane_rvt") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression10 = Module1.gij(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression10, (ICompositeNode)(node.FindNode("NodePlaneRight") as ICompositeNode).Children[0]);
            // gik and the end-dimension mapper handle the dimension slot last, matching nodes[6]
            // from GetComposite.
            pH_NodeTypeEndDimensionExpression2 = Module1.gik(expr);
            mapper1.GetObject(*(long*)pH_NodeTypeEndDimensionExpression2, (ICompositeNode)(node.FindNode("dimension") as ICompositeNode).Children[0]);
        }
    }
}
