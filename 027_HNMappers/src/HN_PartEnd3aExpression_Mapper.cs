/*
 * Converts an H_PartEnd3aExpression into six composite nodes, five planes and one end dimension,
 * and writes an edited tree back into it. GetComposite reads the fields through ghy to gid and
 * wraps one sub-mapper node per field in a labelled CompositeNode. GetObject finds the wrappers by
 * tag and stores each child's ObjectPointer, passed through foh or gjk, with the setters gja to
 * gjf. Only then does it recurse through the accessors into the plane and end-dimension mappers.
 * The pattern is the same as in the PartEnd3 mapper, with an extra nplane_rvt plane.
 */
using System;
using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    public class HN_PartEnd3aExpression_Mapper
    {
        public HN_PartEnd3aExpression_Mapper() {
        }

        /// <summary>
        /// Entries come out in a fixed order: separator, notch plane, left, right, nplane_rvt,
        /// dimension. So nodes[5] is always the dimension.
        /// </summary>
        public unsafe INode[] GetComposite(H_PartEnd3aExpression* expr, string key)
        {
            INode[] nodes = new INode[6];

            HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression1;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression2;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression3;
            
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression4;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression5;

            HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            INode[] nodeArray = new INode[1];
            // Keys are key + class name + tag, with no separator. Key "a/" gives
            // "a/HN_PartEnd3aExpression_Mapperseparating_plane" for both the wrapper and its one
            // child.
            pH_NodeTypePlane3Expression5 = Module1.ghy(expr);
            nodeArray[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression5), key + nameof(HN_PartEnd3aExpression_Mapper) + "separating_plane");
            nodes[0] = new CompositeNode(key + nameof(HN_PartEnd3aExpression_Mapper) + "separating_plane", "Separator", nodeArray);

            INode[] nodeArray1 = new INode[1];
            pH_NodeTypePlane3Expression4 = Module1.ghz(expr);
            nodeArray1[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression4), key + nameof(HN_PartEnd3aExpression_Mapper) + "notch_plane");
            nodes[1] = new CompositeNode(key + nameof(HN_PartEnd3aExpression_Mapper) + "notch_plane", "Noch plane", nodeArray1);

            INode[] nodeArray2 = new INode[1];
            // The left and right plane tags use CamelCase, unlike the snake_case tags around them,
            // and GetObject relies on this exact spelling.
            pH_NodeTypePlane3Expression3 = Module1.gia(expr);
            nodeArray2[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression3), key + nameof(HN_PartEnd3aExpression_Mapper) + "NodePlaneLeft");
            nodes[2] = new CompositeNode(key + nameof(HN_PartEnd3aExpression_Mapper) + "NodePlaneLeft", "Left plane", nodeArray2);

            INode[] nodeArray3 = new INode[1];
            pH_NodeTypePlane3Expression2 = Module1.gib(expr);
            nodeArray3[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression2), key + nameof(HN_PartEnd3aExpression_Mapper) + "NodePlaneRight");
            nodes[3] = new CompositeNode(key + nameof(HN_PartEnd3aExpression_Mapper) + "NodePlaneRight", "Right plane", nodeArray3);

            INode[] nodeArray4 = new INode[1];
            pH_NodeTypePlane3Expression1 = Module1.gic(expr);
            // The nplane_rvt slot is the field that PartEnd3 does not have. Its tag and label must
            // stay in step with the gje setter and the gic accessor used in GetObject.
            nodeArray4[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression1), key + nameof(HN_PartEnd3aExpression_Mapper) + "nplane_rvt");
            nodes[4] = new CompositeNode(key + nameof(HN_PartEnd3aExpression_Mapper) + "nplane_rvt", "Rvt plane", nodeArray4);

            INode[] nodeArray5 = new INode[1];
            pH_NodeTypeEndDimensionExpression = Module1.gid(expr);
            nodeArray5[0] = mapper1.GetComposite((long)(*pH_NodeTypeEndDimensionExpression), key + nameof(HN_PartEnd3aExpression_Mapper) + "dimension");
            nodes[5] = new CompositeNode(key + nameof(HN_PartEnd3aExpression_Mapper) + "dimension", "Dimension", nodeArray5);
            return nodes;
        }

        /// <summary>
        /// Each of the six tags must resolve to a composite with at least one child. If FindNode
        /// misses or returns a non-composite, the as cast gives null and the Children access throws
        /// NullReferenceException.
        /// </summary>
        public unsafe void GetObject(H_PartEnd3aExpression* expr, ICompositeNode node)
        {
            HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression2;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression8;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression9;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression10;
            IntPtr iptr;
            IntPtr iptr1;
            IntPtr iptr2;
            IntPtr iptr3;
            IntPtr iptr4;
            IntPtr iptr5;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression11;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression12;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression13;
            
            // In phase one, each child's ObjectPointer is cast to the slot type, passed through
            // foh, and written into expr by the slot's own setter, gja through gje for the planes.
            iptr = (node.FindNode("separating_plane") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gja(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            iptr1 = (node.FindNode("notch_plane") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjb(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr1.ToPointer()));

            iptr2 = (node.FindNode("NodePlaneLeft") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjc(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr2.ToPointer()));

            iptr3 = (node.FindNode("NodePlaneRight") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjd(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr3.ToPointer()));

            iptr4 = (node.FindNode("nplane_rvt") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gje(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr4.ToPointer()));

            iptr5 = (node.FindNode("dimension") as ICompositeNode).Children[0].ObjectPointer;
            // The dimension slot passes its pointer through gjk instead of foh, and gjf writes it.
            Module1.gjf(expr, Module1.gjk((H_NodeTypeEndDimensionExpression*)iptr5.ToPointer()));

            // Phase two reads each slot through its accessor only after all the setters have run.
            // It reinterprets the slot as a 64-bit integer and hands it, with the matching child
            // composite, to the sub-mapper.
            pH_NodeTypePlane3Expression13 = (H_NodeTypePlane3Expression**)Module1.ghy(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression13, (ICompositeNode)(node.FindNode("separating_plane") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression12 = (H_NodeTypePlane3Expression**)Module1.ghy(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression12, (ICompositeNode)(node.FindNode("separating_plane") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression11 = (H_NodeTypePlane3Expression**)Module1.ghz(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression11, (ICompositeNode)(node.FindNode("notch_plane") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression10 = Module1.gia(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression10, (ICompositeNode)(node.FindNode("NodePlaneLeft") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression9 = Module1.gib(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression9, (ICompositeNode)(node.FindNode("NodePlaneRight") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression8 = Module1.gic(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression8, (ICompositeNode)(node.FindNode("nplane_rvt") as ICompositeNode).Children[0]);
            // The end-dimension mapper handles the last slot; every call before it uses the shared
            // plane mapper.
            pH_NodeTypeEndDimensionExpression2 = Module1.gid(expr);
            mapper1.GetObject(*(long*)pH_NodeTypeEndDimensionExpression2, (ICompositeNode)(node.FindNode("dimension") as ICompositeNode).Children[0]);
        }

    }
}
