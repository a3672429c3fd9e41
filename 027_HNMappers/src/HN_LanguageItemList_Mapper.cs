using HMerge.Base;

namespace HN_Mappers
{
    public partial class HN_LanguageItemList_Mapper
    {
        /// <summary>
        /// Uses the label "Translations" and passes false to the full overload.
        /// </summary>
        public unsafe ICompositeNode GetComposite(H_LanguageItemList* expr, string key)
        {
            return GetComposite(expr, key, false, "Translations");
        }

        public unsafe ICompositeNode GetComposite(H_LanguageItemList* expr, string key, string name)
        {
            return GetComposite(expr, key, false, name);
        }
    }
}
