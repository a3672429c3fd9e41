using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a currency: digits after the decimal point and whether the symbol comes first.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_Currency_Mapper
    {
        public ICompositeNode ToNodes(H_Currency* currency)
        {
            fixed (HN_Currency_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, currency);
            }
        }

        public void ToObject(ICompositeNode topNode, H_Currency* currency)
        {
            fixed (HN_Currency_Mapper* self = &this)
            {
                Module1.__ToObject(self, topNode, currency);
            }
        }
    }
}
