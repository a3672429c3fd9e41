using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps an edge type: model type information, command list, infill-to-edge variables, symmetry and default
    /// length.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_EdgeType_Mapper
    {
        public ICompositeNode ToNodes(HM_EdgeType* nodeType)
        {
            fixed (HN_EdgeType_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, nodeType);
            }
        }
    }
}
