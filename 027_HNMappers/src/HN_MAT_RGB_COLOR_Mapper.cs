using HMerge.Base;

namespace HN_Mappers
{
    public partial class HN_MAT_RGB_COLOR_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">MAT_RGBA_COLOR</param>
        /// <param name="parentKey">Composite key</param>
        /// <returns>ICompositeNode</returns>
        public unsafe ICompositeNode GetComposite(MAT_RGBA_COLOR* expr, string parentKey)
        {
            // Uses the label "Color" for the node.
            return GetComposite(expr, parentKey, "Color");
        }
    }
}
