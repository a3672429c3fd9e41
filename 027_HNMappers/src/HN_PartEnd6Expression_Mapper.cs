/*
 * Writes an edited node tree back into an H_PartEnd6Expression. Two pointer slots use the
 * set-then-recurse pattern. The remaining fields are handed to their own value mappers or copied
 * through eua.
 */
using System;
using HMerge;
using HMerge.Base;
namespace HN_Mappers {
    public class HN_PartEnd6Expression_Mapper
    {
        public HN_PartEnd6Expression_Mapper() {
        }

        /// <summary>
        /// plane0 and alternative must name composites with a child. The OppositeEdgeTypeCode nodes
        /// are used directly, without a child.
        /// </summary>
        public unsafe void GetObject(H_PartEnd6Expression* expr, ICompositeNode node)
        {   
            HN_Choice8Expression_Mapper mapper = new HN_Choice8Expression_Mapper();
            H_PartEndExpression** pH_PartEndExpression;
            H_NodeTypePlane3Expression** pH_NodeTypePlane3Expression;
            HN_PartEndExpression_Mapper mapper1;
            HN_NodeTypePlane3Expression_Mapper mapper2;
            HN_Int32Expression_Mapper mapper3;
            HN_DbTypeIdExpression_Mapper mapper4 = new HN_DbTypeIdExpression_Mapper();
            mapper3 = new HN_Int32Expression_Mapper();
            mapper2 = new HN_NodeTypePlane3Expression_Mapper();
            mapper1 = new HN_PartEndExpression_Mapper();
            IntPtr iptr;
            IntPtr iptr1;
            IntPtr iptr2;
            
            iptr = (node.FindNode("plane0") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjq(expr, Module1.foh((H_NodeTypePlane3Expression*)iptr.ToPointer()));

            // The alternative child is cast to H_PartEndExpression* and passed through gby before
            // gjr stores it.
            iptr2 = (node.FindNode("alternative") as ICompositeNode).Children[0].ObjectPointer;
            Module1.gjr(expr, Module1.gby((H_PartEndExpression*)iptr2.ToPointer()));

            // The FrameType and rlist_nr mappers take the value first, while the Int32 mapper
            // below takes the node first.
            mapper.GetObject(Module1.gio(expr), (ICompositeNode)(node.FindNode("FrameType") as ICompositeNode));
            mapper4.GetObject(Module1.gip(expr), (ICompositeNode)(node.FindNode("rlist_nr") as ICompositeNode));
            mapper3.GetObject((node.FindNode("Opposite_Node_Edge_Code") as ICompositeNode), Module1.giq(expr));
            // The two edge codes read ObjectPointer from the found node itself. Each is cast to
            // H_EdgePartCode* and passed to eua together with the gir or gis slot.
            iptr1 = node.FindNode("OppositeEdgeTypeCode0").ObjectPointer;
            Module1.eua(Module1.gir(expr), (H_EdgePartCode*)iptr1.ToPointer());
            
            iptr = node.FindNode("OppositeEdgeTypeCode1").ObjectPointer;
            Module1.eua(Module1.gis(expr), (H_EdgePartCode*)iptr.ToPointer());        
            
            pH_NodeTypePlane3Expression = (H_NodeTypePlane3Expression**)Module1.git(expr);
            mapper2.GetObject(*(long*)pH_NodeTypePlane3Expression, (ICompositeNode)(node.FindNode("plane0") as ICompositeNode).Children[0]);
            // The alternative recursion ends in HN_PartEndExpression_Mapper. Its long overload
            // casts the value back to H_PartEndExpression* and calls Module1.ToObjectOfClass.
            pH_PartEndExpression = (H_PartEndExpression**)Module1.giu(expr);
            mapper1.GetObject(*(long*)pH_PartEndExpression, (ICompositeNode)(node.FindNode("alternative") as ICompositeNode).Children[0]);
        }
    }
}
