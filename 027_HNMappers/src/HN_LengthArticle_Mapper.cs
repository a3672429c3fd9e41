using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps the surface group and clamping direction of a length article.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_LengthArticle_Mapper
    {
        public ICompositeNode ToNodes(H_Surface* surface, string key)
        {
            fixed (HN_LengthArticle_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, surface, key);
            }
        }

        public void ToObject(ICompositeNode topNode, H_Surface* surface)
        {
            fixed (HN_LengthArticle_Mapper* self = &this)
            {
                Module1.__ToObject(self, topNode, surface);
            }
        }

        public void ToObject(H_ClampingDirection* clampingDir, ICompositeNode node)
        {
            fixed (HN_LengthArticle_Mapper* self = &this)
            {
                Module1.__ToObject(self, clampingDir, node);
            }
        }
    }
}
