/*
 * Fills a form's language item list from the first child of the given node by delegating to the
 * language item list mapper; other children are not read.
 */
using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe void __ToObject(HN_FormLanguageText_Mapper* @this, ICompositeNode topNode, HP_FormLanguageText* text)
    {
      HN_LanguageItemList_Mapper itemListMapper = new HN_LanguageItemList_Mapper();
      H_LanguageItemList* list = __LanguageItemList_Get_Pointer(__FormLanguageText_Get_LanguageItems(text));
      itemListMapper.GetObject(list, (ICompositeNode) topNode.Children[0]);
    }
}
