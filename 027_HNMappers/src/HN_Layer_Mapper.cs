using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a drawing layer: description, name, color, export flag and number.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_Layer_Mapper
    {
        public ICompositeNode ToNodes(H_Layer* layer)
        {
            fixed (HN_Layer_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, layer);
            }
        }

        public void ToObject(ICompositeNode topNode, HP_Layer* layer)
        {
            fixed (HN_Layer_Mapper* self = &this)
            {
                Module1.__ToObject(self, topNode, layer);
            }
        }
    }
}
