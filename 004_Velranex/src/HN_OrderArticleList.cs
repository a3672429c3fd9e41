/*
 * Keeps a managed list of order articles tied to one HN_Order. The constructor fills the list
 * through InitList, and the base is disposed if that throws. Delete chooses one of four native
 * lists of the current order by the item's type value, hands the item's native pointer to it, then
 * removes and disposes the managed wrapper. A separate comparer orders articles by code, ignoring
 * case.
 */
using System;
using System.Collections.Generic;
using H_CalcTypes;
using System.Collections;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using H_OrderNewWin32;

public partial class HN_OrderArticleList : HN_List
{
    // Fields
    private HN_Order m_pCurrentOrder;

    // Methods
    public HN_OrderArticleList(HN_Manager aManager, HN_Order aOrder) : base(aManager)
    {
        // Stays false if InitList throws, so the finally block disposes the base instead of
        // leaving a half-built list behind.
        bool constructed = false;
        try
        {
            this.m_pCurrentOrder = aOrder;
            this.InitList();
            constructed = true;
        }
        finally
        {
            if ((!constructed))
            {
                base.Dispose(true);
            }
        }
    }

    private void ClearList()
    {
        this.Clear(true);
    }

    [SpecialName]
    public HN_OrderArticle op_Subscript(int value)
    {
        // The cast is unchecked, so a non-article entry throws InvalidCastException, and a bad
        // index fails inside fList.
        return ((HN_OrderArticle)this.fList[value]);
    }

    public virtual unsafe void Delete(HN_EditedObject aItem)
    {
        // Types 5, 6, 25 and 30 each pick a different native list from the order; any other type
        // makes no native call but still removes and disposes the item below.
        VELRANEX_pt_type typeObject = aItem.TypeObject;
        if ((typeObject != (VELRANEX_pt_type)5))
        {
            if ((typeObject != (VELRANEX_pt_type)6))
            {
                if ((typeObject != (VELRANEX_pt_type)25))
                {
                    if ((typeObject == (VELRANEX_pt_type)30))
                    {
                        Module1.krf((H_List*)Module1.ocu(this.m_pCurrentOrder.GetOrder()), (void*)((HN_OrderArticle)aItem).Item);
                    }
                }
                else
                {
                    Module1.krf((H_List*)Module1.ocv(this.m_pCurrentOrder.GetOrder()), (void*)((HN_OrderArticle)aItem).Item);
                }
            }
            else
            {
                Module1.krf((H_List*)Module1.ocw(this.m_pCurrentOrder.GetOrder()), (void*)((HN_OrderArticle)aItem).Item);
            }
        }
        else
        {
            Module1.krf((H_List*)Module1.ocx(this.m_pCurrentOrder.GetOrder()), (void*)((HN_OrderArticle)aItem).Item);
        }
        this.Remove(aItem);
        if (!(aItem == null))
        {
            ((IDisposable)aItem).Dispose();
        }
    }

    public unsafe H_OrderNew* GetCurrOrderNewP()
    {
        // Returns null when no order is attached, so callers must check before dereferencing the
        // pointer.
        HN_Order order = this.m_pCurrentOrder;
        if ((!(order == null)))
        {
            return order.GetOrder();
        }
        return null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool ContainsSurfaceFinish()
    {
        // Returns true at the first article whose native item is non-null and has the
        // surface-finish result type; an empty list gives false.
        for (int articleIndex = 0; articleIndex < this.Count; articleIndex++)
        {
            if (((HN_OrderArticle)this.fList[articleIndex]).Item != null && Module1.oeg(((HN_OrderArticle)this.fList[articleIndex]).Item) == H_ResultType.C_RESULTTYPE_SURFACEFINISH)
            {
                return true;
            }
        }
        return false;
    }

    // Properties
    public HN_Order CurrentOrder
    {
        get
        {
            return this.m_pCurrentOrder;
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(
            [MarshalAs(UnmanagedType.U1)]
			bool disposing)
    {
        // The finally block runs base.Dispose(true) even if clearing throws, and the return skips
        // the base.Dispose(false) call below.
        if (disposing)
        {
            try
            {
                this.ClearList();
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }
        base.Dispose(false);
    }
}
public class H_ReverserClass_OrderArticleList : IComparer
{

    // Methods
    public virtual int Compare(object x, object y)
    {
        // Sorts ascending by Code with a culture-sensitive, case-insensitive comparison, so "ab"
        // and "AB" compare equal.
        return new CaseInsensitiveComparer().Compare(((HN_OrderArticle)x).Code, ((HN_OrderArticle)y).Code);
    }
}
