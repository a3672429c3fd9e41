// Native-kernel stand-in (not the project's code): the native functions that the 023 wrappers
// call through DllAccess, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class DllAccess
{
    internal static H_Choice8* H_Choice8_Create(H_DbId* a0)
    {
        return NativeHeap.New<H_Choice8>();
    }

    internal static void H_Choice8_DeConstruct(H_Choice8* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void H_Choice8_Free(H_Choice8* a0)
    {
        NativeHeap.Free(a0);
    }

    internal static void HP_Basis_DeConstruct(HP_Basis* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void HP_Basis_Free(HP_Basis* a0)
    {
        NativeHeap.Free(a0);
    }

    internal static void HP_Change_DeConstruct(HP_Change* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void HP_Change_Free(HP_Change* a0)
    {
        NativeHeap.Free(a0);
    }

    internal static HP_Image* HP_Image_Create()
    {
        return NativeHeap.New<HP_Image>();
    }

    internal static void HP_Image_DeConstruct(H_Image* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void HP_Image_Free(H_Image* a0)
    {
        NativeHeap.Free(a0);
    }

    internal static int HP_PieceArticle_CreateImage(HP_PieceArticleRoot* a0, HP_Image* a1)
    {
        return default;
    }
}
