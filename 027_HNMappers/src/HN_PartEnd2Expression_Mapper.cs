/*
 * Converts an H_PartEnd2Expression into five composite nodes, and writes an edited tree of those
 * nodes back into the expression. GetComposite takes the single child that the plane,
 * end-dimension or double mapper makes for each field and wraps it in a labelled CompositeNode.
 * GetObject finds those wrappers again by their tag strings and hands each child's ObjectPointer
 * to a Module1 setter. Only after that does it recurse into the same sub-mappers. The tag strings
 * are the only link between the two methods, so a tag changed in one must be changed in the other.
 */
using System;
using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    public class HN_PartEnd2Expression_Mapper
    {
        public HN_PartEnd2Expression_Mapper() {
        }

        /// <summary>
        /// Keys are key + class name + tag, with no separator. For key "p." the notch plane wrapper
        /// and its one child both get "p.HN_PartEnd2Expression_Mappernotch_plane".
        /// </summary>
        public unsafe INode[] GetComposite(H_PartEnd2Expression* expr, string key)
        {
            INode[] nodes = new INode[5];

            HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression1;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression2;
            

            HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            HN_DblExpression_Mapper mapper2 = new HN_DblExpression_Mapper();

            
            INode[] nodeArray = new INode[1];
            // Dereferencing the pointer returned by gho and casting it to long passes the plane's
            // address as the integer that the plane mapper's GetComposite takes.
            pH_NodeTypePlane3Expression = Module1.gho(expr);
            nodeArray[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression), key + nameof(HN_PartEnd2Expression_Mapper) + "notch_plane");
            nodes[0] = new CompositeNode(key + nameof(HN_PartEnd2Expression_Mapper) + "notch_plane", "Plane", nodeArray);

            // The offset wrapper takes the double mapper's result directly as its children, rather
            // than a one-element array built here.
            nodes[1] = new CompositeNode(key + nameof(HN_PartEnd2Expression_Mapper) + "offset", "Offset",
                mapper2.GetComposite(Module1.ghs(expr),
                key + nameof(HN_PartEnd2Expression_Mapper) + "offset"));

            INode[] nodeArray2 = new INode[1];
            pH_NodeTypePlane3Expression1 = Module1.ghp(expr);
            nodeArray2[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression1), key + nameof(HN_PartEnd2Expression_Mapper) + "node_plane_left");
            nodes[2] = new CompositeNode(key + nameof(HN_PartEnd2Expression_Mapper) + "node_plane_left", "Laft plane", nodeArray2);

            INode[] nodeArray3 = new INode[1];
            pH_NodeTypePlane3Expression2 = Module1.ghq(expr);
            nodeArray3[0] = mapper.GetComposite((long)(*pH_NodeTypePlane3Expression2), key + nameof(HN_PartEnd2Expression_Mapper) + "node_plane_right");
            nodes[3] = new CompositeNode(key + nameof(HN_PartEnd2Expression_Mapper) + "node_plane_right", "Right plane", nodeArray3);

            INode[] nodeArray4 = new INode[1];
            pH_NodeTypeEndDimensionExpression = Module1.ghr(expr);
            nodeArray4[0] = mapper1.GetComposite((long)(*pH_NodeTypeEndDimensionExpression), key + nameof(HN_PartEnd2Expression_Mapper) + "end_mass");
            nodes[4] = new CompositeNode(key + nameof(HN_PartEnd2Expression_Mapper) + "end_mass", "End mass", nodeArray4);

            return nodes;
        }

        /// <summary>
        /// Each tag must name a composite with at least one child, as GetComposite builds them. A
        /// missing tag or a non-composite makes the as cast yield null, and the Children access
        /// then throws NullReferenceException.
        /// </summary>
        public unsafe void GetObject(H_PartEnd2Expression* expr, ICompositeNode node)
        {
            HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            HN_NodeTypeEndDimensionExpression_Mapper mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression3;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression3;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression4;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression5;
            HN_DblExpression_Mapper mapper2 = new HN_DblExpression_Mapper();
            IntPtr iptr;
            
            // The four pointer slots are all set the same way. The child's ObjectPointer is cast
            // to the slot's type and passed through foh or gjk, and the result is given, together
            // with expr, to that slot's setter.
            iptr = (node.FindNode("notch_plane") as ICompositeNode).Children[0].ObjectPointer;
            Module1.giw(expr,Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            iptr = (node.FindNode("node_plane_left") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gix(expr,Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            iptr = (node.FindNode("node_plane_right") as ICompositeNode).Children[0].ObjectPointer;
            Module1.giy(expr,Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            iptr = (node.FindNode("end_mass") as ICompositeNode).Children[0].ObjectPointer;
            Module1.giz(expr,Module1.gjk((H_NodeTypeEndDimensionExpression*)iptr.ToPointer()));

            // Recursion starts only after all four setters have run, so the accessors already
            // reflect whatever the setters stored. The *(long*) cast reads each slot as a 64-bit
            // integer for the sub-mappers' long overloads.
            pH_NodeTypePlane3Expression5 = (H_NodeTypePlane3Expression**)Module1.gho(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression5, (ICompositeNode)(node.FindNode("notch_plane") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression4 = Module1.ghp(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression4, (ICompositeNode)(node.FindNode("node_plane_left") as ICompositeNode).Children[0]);
            pH_NodeTypePlane3Expression3 = Module1.ghq(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression3, (ICompositeNode)(node.FindNode("node_plane_right") as ICompositeNode).Children[0]);
            pH_NodeTypeEndDimensionExpression3 = Module1.ghr(expr);
            mapper1.GetObject(*(long*)pH_NodeTypeEndDimensionExpression3, (ICompositeNode)(node.FindNode("end_mass") as ICompositeNode).Children[0]);
            // The offset has no setter call. The double mapper takes the wrapper first and the ghs
            // value second, which is the reverse of GetComposite's argument order.
            mapper2.GetObject((node.FindNode("offset") as ICompositeNode), Module1.ghs(expr));
        }
    }
}
