// Native-kernel stand-in (not the project's code): the criteria an order is split by, as the split
// criteria editor of 004 reads and writes them. A criteria holds sets; a set holds a description,
// the article types it takes, the articles it leaves out and the suppliers it goes to, each kept in
// the lists the stand-in keeps for it.
using System;
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    internal static H_List* SplitOrderCriteria_Sets(H_SplitOrderCriteria* criteria) => NativeHeap.Member<H_List>(criteria, "Sets");

    /// <summary>A new, empty set, added to the criteria.</summary>
    internal static H_SplitOrderCriteriaItemSet* SplitOrderCriteria_AddSet(H_SplitOrderCriteria* criteria)
    {
        H_SplitOrderCriteriaItemSet* set = NativeHeap.New<H_SplitOrderCriteriaItemSet>();
        NativeHeap.Items(SplitOrderCriteria_Sets(criteria)).Add((IntPtr)set);
        NativeHeap.Set(set, "Criteria", (IntPtr)criteria);
        return set;
    }

    internal static string SplitOrderCriteriaItemSet_Description(H_SplitOrderCriteriaItemSet* set) => NativeHeap.Get<string>(set, "Description");

    /// <summary>The article types of the set: name and "1" when the set takes it.</summary>
    internal static IEnumerable<string[]> SplitOrderCriteriaItemSet_ArticleTypes(H_SplitOrderCriteriaItemSet* set) => NativeHeap.Get<List<string[]>>(set, "ArticleTypes") ?? new List<string[]>();

    /// <summary>The articles the set leaves out.</summary>
    internal static H_List* mjk(H_SplitOrderCriteriaItemSet* set) => NativeHeap.Member<H_List>(set, "Articles");

    /// <summary>The suppliers the set goes to.</summary>
    internal static H_List* mjl(H_SplitOrderCriteriaItemSet* set) => NativeHeap.Member<H_List>(set, "Suppliers");

    internal static void SplitOrderCriteriaItemSet_Clear(H_SplitOrderCriteriaItemSet* set)
    {
        NativeHeap.Set(set, "ArticleTypes", new List<string[]>());
        NativeHeap.Items(mjk(set)).Clear();
        NativeHeap.Items(mjl(set)).Clear();
    }

    internal static string ListObject_Code(void* item) => NativeHeap.Get<string>(item, "Code") ?? "";

    internal static string ListObject_Description(void* item) => NativeHeap.Get<string>(item, "Description") ?? "";

    internal static VELRANEX_pt_type ListObject_Type(void* item) => (VELRANEX_pt_type)NativeHeap.Get<int>(item, "Type");

    /// <summary>Adds the object with the code and type to the list.</summary>
    internal static void ListObject_Add(H_List* list, string code, int type)
    {
        void* item = NativeHeap.Alloc(8);
        NativeHeap.Set(item, "Code", code);
        NativeHeap.Set(item, "Type", type);
        NativeHeap.Items(list).Add((IntPtr)item);
    }

    /// <summary>Takes the object with the code out of the list.</summary>
    internal static void ListObject_Remove(H_List* list, string code)
    {
        List<IntPtr> items = NativeHeap.Items(list);
        int index = items.FindIndex(item => ListObject_Code((void*)item) == code);
        if (index >= 0)
        {
            NativeHeap.Free((void*)items[index]);
            items.RemoveAt(index);
        }
    }
}

/// <summary>The management of the order split criteria of the kernel.</summary>
internal static unsafe class HV_SplitOrderManagement
{
    /// <summary>Deletes the set from the criteria it belongs to.</summary>
    internal static void DeleteSplitOrderCriteria(H_SplitOrderCriteriaItemSet* set, int typeIndex)
    {
        IntPtr criteria = NativeHeap.Get<IntPtr>(set, "Criteria");
        if (criteria != IntPtr.Zero)
        {
            NativeHeap.Items(Module1.SplitOrderCriteria_Sets((H_SplitOrderCriteria*)criteria)).Remove((IntPtr)set);
        }
        NativeHeap.Free(set);
    }
}
