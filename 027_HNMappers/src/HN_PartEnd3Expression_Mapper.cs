/*
 * Converts an H_PartEnd3Expression into five composite nodes, four planes and one end dimension,
 * and writes an edited tree back into it. GetComposite reads each field through ght to ghx and
 * wraps the node its sub-mapper returns in a labelled CompositeNode. GetObject locates the
 * wrappers by tag and passes each child's ObjectPointer through foh or gjk to the setters gjl to
 * gjp. It then recurses through the same accessors into the sub-mappers. Both methods must agree
 * on the tag strings.
 */
using System;
using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    public class HN_PartEnd3Expression_Mapper
    {
        public HN_PartEnd3Expression_Mapper() {
        }

        /// <summary>
        /// The result always has five entries in a fixed order: separator, notch plane, left plane,
        /// right plane, dimension. Each wrapper key is key + class name + tag, so "k" gives
        /// "kHN_PartEnd3Expression_Mapperseparating_plane".
        /// </summary>
        public unsafe INode[] GetComposite(H_PartEnd3Expression* expr, string key)
        {
            INode[] nodes = new INode[5];
			
			HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression2;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression3;
            
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression4;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression5;
            HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            INode[] nodeArray = new INode[1];
            // Each accessor yields a pointer to the field's pointer. Its dereferenced value is
            // passed to the sub-mapper as a long.
            pH_NodeTypePlane3Expression5 = Module1.ght(expr);
            nodeArray[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression5), key + nameof(HN_PartEnd3Expression_Mapper) + "separating_plane");
            nodes[0] = new CompositeNode(key + nameof(HN_PartEnd3Expression_Mapper) + "separating_plane", "Separator", nodeArray);

            INode[] nodeArray1 = new INode[1];
            pH_NodeTypePlane3Expression4 = Module1.ghu(expr);
            nodeArray1[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression4), key + nameof(HN_PartEnd3Expression_Mapper) + "notch_plane");
            nodes[1] = new CompositeNode(key + nameof(HN_PartEnd3Expression_Mapper) + "notch_plane", "Noch plane", nodeArray1);

            INode[] nodeArray2 = new INode[1];
            pH_NodeTypePlane3Expression3 = Module1.ghv(expr);
            // The left and right plane tags are written in CamelCase, unlike the others. GetObject
            // looks them up with exactly this spelling.
            nodeArray2[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression3), key + nameof(HN_PartEnd3Expression_Mapper) + "NodePlaneLeft");
            nodes[2] = new CompositeNode(key + nameof(HN_PartEnd3Expression_Mapper) + "NodePlaneLeft", "Left plane", nodeArray2);

            INode[] nodeArray3 = new INode[1];
            pH_NodeTypePlane3Expression2 = Module1.ghw(expr);
            nodeArray3[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression2), key + nameof(HN_PartEnd3Expression_Mapper) + "NodePlaneRight");
            nodes[3] = new CompositeNode(key + nameof(HN_PartEnd3Expression_Mapper) + "NodePlaneRight", "Right plane", nodeArray3);

            INode[] nodeArray4 = new INode[1];
            // The dimension slot uses the end-dimension mapper; all the other slots share the one
            // plane mapper instance.
            pH_NodeTypeEndDimensionExpression = Module1.ghx(expr);
            nodeArray4[0] = mapper1.GetComposite((long)(*pH_NodeTypeEndDimensionExpression), key + nameof(HN_PartEnd3Expression_Mapper) + "dimension");
            nodes[4] = new CompositeNode(key + nameof(HN_PartEnd3Expression_Mapper) + "dimension", "Dimension", nodeArray4);
            return nodes;
        }

        /// <summary>
        /// Each of the five tags must be found as a composite with at least one child. Otherwise
        /// the as cast yields null and the Children access throws NullReferenceException.
        /// </summary>
        public unsafe void GetObject(H_PartEnd3Expression* expr, ICompositeNode node)
        {
            HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression2;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression9;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression10;
            IntPtr iptr;
            IntPtr iptr1;
            IntPtr iptr2;
            IntPtr iptr3;
            IntPtr iptr5;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression11;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression13;
            
            // In phase one, each child's ObjectPointer is cast to its slot type, passed through
            // foh, and stored into expr by that slot's setter.
            iptr = (node.FindNode("separating_plane") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjl(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            iptr1 = (node.FindNode("notch_plane") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjm(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr1.ToPointer()));

            iptr2 = (node.FindNode("NodePlaneLeft") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjn(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr2.ToPointer()));

            iptr3 = (node.FindNode("NodePlaneRight") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjo(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr3.ToPointer()));

            iptr5 = (node.FindNode("dimension") as ICompositeNode).Children[0].ObjectPointer;
            // The dimension child goes through gjk rather than foh, matching its
            // H_NodeTypeEndDimensionExpression type.
            Module1.gjp(expr, Module1.gjk((H_NodeTypeEndDimensionExpression*)iptr5.ToPointer()));

            // Phase two runs only after every setter, so the accessors already reflect what was
            // stored. Each slot is read as a 64-bit integer and handed, with its child composite,
            // to the sub-mapper.
            pH_NodeTypePlane3Expression13 = (H_NodeTypePlane3Expression**)Module1.ght(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression13, (ICompositeNode)(node.FindNode("separating_plane") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression11 = (H_NodeTypePlane3Expression**)Module1.ghu(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression11, (ICompositeNode)(node.FindNode("notch_plane") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression10 = Module1.ghv(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression10, (ICompositeNode)(node.FindNode("NodePlaneLeft") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression9 = Module1.ghw(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression9, (ICompositeNode)(node.FindNode("NodePlaneRight") as ICompositeNode).Children[0]);
            pH_NodeTypeEndDimensionExpression2 = Module1.ghx(expr);
            mapper1.GetObject(*(long*)pH_NodeTypeEndDimensionExpression2, (ICompositeNode)(node.FindNode("dimension") as ICompositeNode).Children[0]);
        }
    }
}
