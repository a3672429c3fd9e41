/*
 * Assigns a layer name and two layer ids into a native expression from a merged node tree, copying
 * each value from the native address its named node carries.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HNG_Expr_Mapper
    {

        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_Expr</param>
        /// <param name="node">Composite node</param>
        public unsafe void GetObject(HG_Expr* expr, ICompositeNode node)
        {
            IntPtr layerName = node.FindNode(".Layer").ObjectPointer;
            // The address is cast to H_String* without a check, so the ".Layer" node must hold a
            // native string.
            expr->LayerName()->Assign((H_String*)layerName.ToPointer());
            IntPtr idLayer = node.FindNode(".IdLayer").ObjectPointer;
            expr->IdLayer()->Assign((H_DbId*)idLayer.ToPointer());
            IntPtr defaultLayer = node.FindNode(".DefaultLayerId").ObjectPointer;
            expr->DefaultLayerId()->Assign((H_DbId*)defaultLayer.ToPointer());
        }
    }

}
