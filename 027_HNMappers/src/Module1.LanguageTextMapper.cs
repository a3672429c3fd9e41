/*
 * allocate and deallocate forward to the native new and delete. The language text mapper passes
 * the item held by an HP_LanguageText to the item-level overloads that do the mapping.
 */
using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe void* allocate(ulong s)
    {
      return new_(s);
    }

    internal static unsafe void deallocate(void* p)
    {
      delete(p);
    }

    internal static unsafe ICompositeNode __ToNodes(HN_LanguageText_Mapper* @this, HP_LanguageText* languageText)
    {
      return __ToNodes(__LanguageText_Get_Item(languageText));
    }

    internal static unsafe void __ToObject(HN_LanguageText_Mapper* @this, ICompositeNode topNode, HP_LanguageText* languageText)
    {
      HM_LanguageText* lt = __LanguageText_Get_Item(languageText);
      __ToObject(topNode, lt);
    }

    internal static unsafe void __tagFarbeID_Destroy(_tagFarbeID* @this)
    {
      __String_Destroy((H_String*) @this);
    }
}
