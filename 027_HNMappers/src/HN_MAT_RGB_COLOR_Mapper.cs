/*
 * Builds the node view of an RGBA colour: a composite of four leaves for red, green, blue and
 * alpha. Each leaf shows its component as text and keeps that component's address, and the short
 * overload names the composite "Color".
 */
using System;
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
            return GetComposite(expr, parentKey, "Color");
        }

        /// <summary>
        /// One leaf per colour component, each keeping its address.
        /// </summary>
        public unsafe ICompositeNode GetComposite(MAT_RGBA_COLOR* expr, string parentKey, string name)
        {
            // With parent key K, the red leaf's key is K + "HN_MAT_RGB_COLOR_Mapper.r", and the
            // other components follow the same pattern.
            string key = parentKey + "HN_MAT_RGB_COLOR_Mapper";
            INode[] index = new INode[4];
            // Each leaf keeps the address of one field inside the colour struct, not a copy of it,
            // so the nodes point into the native colour itself.
            index[0] = new LeafNode(key + ".r", "Red", expr->r.ToString(), new IntPtr(&expr->r));
            index[1] = new LeafNode(key + ".g", "Green", expr->g.ToString(), new IntPtr(&expr->g));
            index[2] = new LeafNode(key + ".b", "Blue", expr->b.ToString(), new IntPtr(&expr->b));
            index[3] = new LeafNode(key + ".a", "Alpha", expr->a.ToString(), new IntPtr(&expr->a));
            return new CompositeNode(key, name, new IntPtr(expr), index);
        }
    }
}
