using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a form language text: writes its language item list back.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_FormLanguageText_Mapper
    {
        public void ToObject(ICompositeNode topNode, HP_FormLanguageText* text)
        {
            fixed (HN_FormLanguageText_Mapper* self = &this)
            {
                Module1.__ToObject(self, topNode, text);
            }
        }
    }
}
