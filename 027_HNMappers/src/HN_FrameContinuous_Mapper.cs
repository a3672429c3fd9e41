/*
 * Builds the node view of a continuous frame: the shared frame base from the frame mapper, then
 * its add-to-length and length-surcharge values as leaves.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_FrameContinuous_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_FrameContinuous</param>
        /// <param name="key">Composite key</param>
        /// <returns>Node[]</returns>
        public unsafe INode[] GetComposite(H_FrameContinuous* expr, string key)
        {
            INode[] ex = new INode[3];
            key += nameof(HN_FrameContinuous_Mapper);
            HN_Frame_Mapper frameMapper = new HN_Frame_Mapper();
            ex[0] = frameMapper.GetComposite((H_Frame*)expr, key + "Base");
            double *addToLength;
            addToLength = expr->AddToLength();
            // The value is read through its pointer, so the leaf receives only the number and no
            // native address.
            ex[1] = new LeafNode(key + "AddToLength", "Add to length", *addToLength);
            ex[2] = new LeafNode(key + "LengthSurcharge", "Length surcharge", expr->LengthSurcharge());
            return ex;
        }
    }
}
