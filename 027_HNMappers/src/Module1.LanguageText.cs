/*
 * Maps a language text through its list of items in both directions: to a composite node labelled
 * "Language text", and from such a node back into the same native items.
 */
using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    /// <summary>
    /// A language text item: the node of its translations.
    /// </summary>
    internal static unsafe ICompositeNode __ToNodes(HM_LanguageText* languageText)
    {
        return new HN_LanguageItemList_Mapper().GetComposite(__LanguageText_Get_Items(languageText), nameof(HN_LanguageText_Mapper), "Language text");
    }

    internal static unsafe void __ToObject(ICompositeNode topNode, HM_LanguageText* languageText)
    {
        new HN_LanguageItemList_Mapper().GetObject(__LanguageText_Get_Items(languageText), topNode);
    }
}
