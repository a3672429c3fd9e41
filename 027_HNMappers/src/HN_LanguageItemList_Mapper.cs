/*
 * Maps a native list of language items to a composite of text leaves and back. The shorter
 * overloads pass canBeNull as false, and the first also supplies the name "Translations". The full
 * overload walks the list by index, and an empty list yields a composite with no leaves. GetObject
 * hands the merged composite to Module1.ListToObject with H_LanguageItem as the element type.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
    public partial class HN_LanguageItemList_Mapper
    {
        public unsafe ICompositeNode GetComposite(H_LanguageItemList* expr, string key)
        {
            return GetComposite(expr, key, false, "Translations");
        }

        public unsafe ICompositeNode GetComposite(H_LanguageItemList* expr, string key, string name)
        {
            return GetComposite(expr, key, false, name);
        }

        /// <summary>
        /// One leaf per language: keyed by the language, showing the text and keeping the item's address.
        /// </summary>
        public unsafe ICompositeNode GetComposite(H_LanguageItemList* expr, string key, bool canBeNull, string name)
        {
            key += "HN_LanguageItemList_Mapper";
            H_List* list = (H_List*)expr;
            int count = Module1.__List_Count(list);
            INode[] items = new INode[count];
            for (int index = 0; index < count; index++)
            {
                H_LanguageItem* item = (H_LanguageItem*)Module1.__List_At(list, index);
                int language = *item->Language();
                // Each key is built from the language: language 7 under key K gives K +
                // "HN_LanguageItemList_Mapper.7". That key is passed, together with the leaves
                // built so far, to CreateUniqueKeyInNode.
                items[index] = new LeafNode(Module1.CreateUniqueKeyInNode(key + "." + language, items, index), language.ToString(), (object)H_String.ToManagedString(item->Text()), new IntPtr(item));
            }
            return new CompositeNode(key, name, canBeNull, new IntPtr(expr), items);
        }

        /// <summary>
        /// The list takes a copy of each merged language item.
        /// </summary>
        public unsafe void GetObject(H_LanguageItemList* expr, ICompositeNode node)
        {
            Module1.ListToObject((H_List*)expr, typeof(H_LanguageItem), node);
        }
    }
}
