using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a node type: model type information, command list and edge-to-node variables.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_NodeType_Mapper
    {
        public ICompositeNode ToNodes(HM_NodeType* nodeType)
        {
            fixed (HN_NodeType_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, nodeType);
            }
        }

        public void ToObject(ICompositeNode topNode, HM_NodeType* nodeType)
        {
            fixed (HN_NodeType_Mapper* self = &this)
            {
                Module1.__ToObject(self, topNode, nodeType);
            }
        }
    }
}
