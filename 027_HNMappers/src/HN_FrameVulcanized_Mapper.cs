/*
 * Builds the node view of a vulcanized frame: the shared frame base, a form sheet leaf, the cost
 * type shown by its name, and a price composite built by the price mapper.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_FrameVulcanized_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_FrameVulcanized</param>
        /// <param name="key">Composite key</param>
        /// <returns>Node[]</returns>
        public unsafe INode[] GetComposite(H_FrameVulcanized* expr, string key)
        {
            INode[] ex = new INode[4];
            key += nameof(HN_FrameVulcanized_Mapper);
            ex[0] = new HN_Frame_Mapper().GetComposite((H_Frame*)expr, key + "Base");
            ex[1] = new LeafNode(key + "FormSheet", "Form sheet", new string(expr->FormSheet()->Key()));
            IntPtr costTypePointer;
            costTypePointer = new IntPtr((void*)expr->CostType());
            string costTypeName = expr->CostType()->Name()->Value();
            // The cost type leaf shows the name but keeps the cost type's own address alongside
            // it.
            ex[2] = new LeafNode(key + "CostType", "Calculation variable", costTypeName, costTypePointer);
            HN_Price_Mapper priceMapper = new HN_Price_Mapper();
            IntPtr Pp = new IntPtr((void*)expr->Price());
            // The price composite keeps the price's address, and its two leaves come from the
            // price mapper under the prefix K + "HN_FrameVulcanized_MapperPrice".
            ex[3] = new CompositeNode(key + "Price", "Price", Pp, priceMapper.GetComposite(expr->Price(), key + "Price"));
            return ex;
        }
    }
}
