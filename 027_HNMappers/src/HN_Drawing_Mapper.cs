using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a drawing: its node id is the SHA-1 of the drawing written to a memory buffer, and a merged drawing
    /// is copied back.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_Drawing_Mapper
    {
        public string GenerateNodeID(uint size, H_MemoryBufferWriter* buff)
        {
            fixed (HN_Drawing_Mapper* self = &this)
            {
                return Module1.__GenerateNodeID(self, size, buff);
            }
        }

        public void ToObject(H_Drawing* drawing, INode node)
        {
            fixed (HN_Drawing_Mapper* self = &this)
            {
                Module1.__ToObject(self, drawing, node);
            }
        }

        public void ToObject(H_Drawing* drawing, ICompositeNode topNode)
        {
            fixed (HN_Drawing_Mapper* self = &this)
            {
                Module1.__ToObject(self, drawing, topNode);
            }
        }

        public void ToObject(H_ClampingDirection* clampingDirection, INode node)
        {
            fixed (HN_Drawing_Mapper* self = &this)
            {
                Module1.__ToObject(self, clampingDirection, node);
            }
        }
    }
}
