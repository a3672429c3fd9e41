/*
 * Copies edited numbers from a node tree back into a length article record; nothing here builds
 * the tree. GetObject first narrows to the node named .HN_LengthArticleStatics_Mapper. It then
 * reads each leaf through its ObjectPointer as a double, or as an int for the insulation flag, and
 * writes the value into the matching slot of the record. Each leaf must therefore point at memory
 * of exactly that type.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_LengthArticleStatics class mapper
    /// </summary>
    public class HN_LengthArticleStatics_Mapper {

        public unsafe void GetObject(HP_LengthArticle* expr, ICompositeNode topNode)
        {
            // The parameter is reused, so every later lookup searches under this subnode rather
            // than the node the caller passed in.
            topNode = (ICompositeNode)topNode.FindNode(".HN_LengthArticleStatics_Mapper");
            INode node = topNode.FindNode(".InertiaMoment");
            ICompositeNode node2 = (ICompositeNode)node;
            void* voidPointer3;
            IntPtr objectPointer3 = node2.FindNode(".InertiaMoment.lx").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.LX(expr) = *(((double*)voidPointer3));
            objectPointer3 = node2.FindNode(".InertiaMoment.ly").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.LY(expr) = *(((double*)voidPointer3));
            node = topNode.FindNode(".ResistanceMoment");
            ICompositeNode node3 = (ICompositeNode)node;
            // The Wx and Wy leaves are searched under the .ResistanceMoment node, using the names
            // given here.
            objectPointer3 = node3.FindNode(".InertiaMoment.Wx").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.WX(expr) = *(((double*)voidPointer3));
            objectPointer3 = node3.FindNode(".InertiaMoment.Wy").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.WY(expr) = *(((double*)voidPointer3));
            // IsInsulated sits directly under the narrowed node and is copied as a 4-byte int, not
            // as a double.
            objectPointer3 = topNode.FindNode(".IsInsulated").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(int*)H_LengthArticle.IsInsulated(expr) = *(((int*)voidPointer3));
            node = topNode.FindNode(".LengthDependent");
            ICompositeNode node4 = (ICompositeNode)node;
            // Each length-dependent leaf fills the record's slot for one length: Lx200 goes to
            // Lx(expr, 2000), Lx250 to 2500, Lx300 to 3000 and Lx400 to 4000.
            objectPointer3 = node4.FindNode(".LengthDependent.Lx200").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.Lx(expr, 2000) = *(((double*)voidPointer3));
            objectPointer3 = node4.FindNode(".LengthDependent.Lx250").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.Lx(expr, 2500) = *(((double*)voidPointer3));
            objectPointer3 = node4.FindNode(".LengthDependent.Lx300").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.Lx(expr, 3000) = *(((double*)voidPointer3));
            objectPointer3 = node4.FindNode(".LengthDependent.Lx400").ObjectPointer;
            voidPointer3 = (void*)objectPointer3;
            *(double*)H_LengthArticle.Lx(expr, 4000) = *(((double*)voidPointer3));
        }
    }
}
