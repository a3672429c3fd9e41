/*
 * Converts an H_PartEnd5Expression into three nodes, a right plane, a notch level list and an end
 * dimension, and writes an edited tree back into it. The two pointer slots follow a
 * set-then-recurse pattern. The level list is only recursed into, by its own list mapper.
 */
using System;
using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    public class HN_PartEnd5Expression_Mapper
    {
        public HN_PartEnd5Expression_Mapper() {
        }

        /// <summary>
        /// nodes holds, in order, the right-plane wrapper, the list mapper's own node, and the
        /// dimension wrapper.
        /// </summary>
        public unsafe INode[] GetComposite(H_PartEnd5Expression* expr, string key)
        {
            INode[] nodes = new INode[3];

            INode[] nodeArray;
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression;
            HN_NotchLevelExpressionList_Mapper mapper;
            HN_NodeTypeEndDimensionExpression_Mapper mapper1;
            HN_NodeTypePlane3Expression_Mapper mapper2 = new HN_NodeTypePlane3Expression_Mapper();
            mapper1 = new HN_NodeTypeEndDimensionExpression_Mapper();
            mapper = new HN_NotchLevelExpressionList_Mapper();
            nodeArray = new INode[1];
            pH_NodeTypePlane3Expression = Module1.gim(expr);
            nodeArray[0] = mapper2.GetComposite((long)(*pH_NodeTypePlane3Expression), key + nameof(HN_PartEnd5Expression_Mapper) + "plane_right");
            nodes[0] = new CompositeNode(key + nameof(HN_PartEnd5Expression_Mapper) + "plane_right", "Plane right", nodeArray);
            // The level list is not wrapped here. The list mapper's GetComposite result goes
            // straight into nodes[1], keyed with the tag level_list.
            nodes[1] = mapper.GetComposite(Module1.gil(expr), key + nameof(HN_PartEnd5Expression_Mapper) + "level_list");

            INode[] nodeArray1 = new INode[1];
            pH_NodeTypeEndDimensionExpression = Module1.gin(expr);
            nodeArray1[0] = mapper1.GetComposite((long)(*pH_NodeTypeEndDimensionExpression), key + nameof(HN_PartEnd5Expression_Mapper) + "dimension");
            nodes[2] = new CompositeNode(key + nameof(HN_PartEnd5Expression_Mapper) + "dimension", "Dimension", nodeArray1);

            return nodes;
        }

        /// <summary>
        /// plane_right and dimension must name composites with at least one child, or the as cast
        /// yields null and the Children access throws NullReferenceException. level_list is passed
        /// on as found, so if FindNode misses it, the list mapper receives null.
        /// </summary>
        public unsafe void GetObject(H_PartEnd5Expression* expr, ICompositeNode node)
        {
            HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
            H_NodeTypeEndDimensionExpression** pH_NodeTypeEndDimensionExpression2;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression2;
            HN_NotchLevelExpressionList_Mapper mapper1;
            HN_NodeTypeEndDimensionExpression_Mapper mapper2 = new HN_NodeTypeEndDimensionExpression_Mapper();
            mapper1 = new HN_NotchLevelExpressionList_Mapper();
            IntPtr iptr;
            IntPtr iptr1;
            
            // Both setters run before any recursion, so the accessors gim and gin read back slots
            // that already hold what gjg and gjh stored.
            iptr = (node.FindNode("plane_right") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjg(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            iptr1 = (node.FindNode("dimension") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjh(expr, Module1.gjk((H_NodeTypeEndDimensionExpression*)iptr1.ToPointer()));

            pH_NodeTypePlane3Expression2 = (H_NodeTypePlane3Expression**)Module1.gim(expr);
            mapper.GetObject(*(long*)pH_NodeTypePlane3Expression2, (ICompositeNode)(node.FindNode("plane_right") as ICompositeNode).Children[0]);
            pH_NodeTypeEndDimensionExpression2 = (H_NodeTypeEndDimensionExpression**)Module1.gin(expr);
            mapper2.GetObject(*(long*)pH_NodeTypeEndDimensionExpression2, (ICompositeNode)(node.FindNode("dimension") as ICompositeNode).Children[0]);
            // The level list gets no setter call. The list mapper receives gil's result and the
            // level_list composite itself, rather than its first child.
            mapper1.GetObject(Module1.gil(expr), (ICompositeNode)(node.FindNode("level_list") as ICompositeNode));
        }
    }
}
