using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a dynamic selection: the XML of its settings as a tree of elements and attributes.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_DynamicSelection_Mapper
    {
        public ICompositeNode ToNodes(HP_DynamicSelection* dynamicSelection)
        {
            fixed (HN_DynamicSelection_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, dynamicSelection);
            }
        }
    }
}
