using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a glass table: writes its lightset id and its elements with their prices back.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_GlassTable_Mapper
    {
        public void ToObject(H_GlassTableElementList* glassElementList, ICompositeNode node)
        {
            fixed (HN_GlassTable_Mapper* self = &this)
            {
                Module1.__ToObject(self, glassElementList, node);
            }
        }
    }
}
