using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a gap method: its codes and its two gap article lists.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_Gap2Method_Mapper
    {
        public ICompositeNode ToNodes(HM_Gap2Method* gap)
        {
            fixed (HN_Gap2Method_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, gap);
            }
        }
    }
}
