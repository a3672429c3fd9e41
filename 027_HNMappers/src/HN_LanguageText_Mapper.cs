using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a language text through the language text item it holds.
    /// A native class of the kernel side: its members are the Module1 statics that take it as this.
    /// </summary>
    public unsafe struct HN_LanguageText_Mapper
    {
        public ICompositeNode ToNodes(HP_LanguageText* languageText)
        {
            fixed (HN_LanguageText_Mapper* self = &this)
            {
                return Module1.__ToNodes(self, languageText);
            }
        }

        public void ToObject(ICompositeNode topNode, HP_LanguageText* languageText)
        {
            fixed (HN_LanguageText_Mapper* self = &this)
            {
                Module1.__ToObject(self, topNode, languageText);
            }
        }
    }
}
