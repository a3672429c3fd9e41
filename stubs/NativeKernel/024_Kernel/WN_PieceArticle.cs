// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through WN_PieceArticle, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class WN_PieceArticle
{
    internal static void Destroy(H_PieceArticle* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void* GetArticleCode(H_PieceArticle* a0)
    {
        return NativeHeap.Member(a0, "GetArticleCode", 64);
    }

    internal static double GetExactQuantity(H_PieceArticle* a0)
    {
        return default;
    }

    internal static int GetPackageUnit(H_PieceArticle* a0)
    {
        return default;
    }

    internal static int GetRoundQuantity(H_PieceArticle* a0)
    {
        return default;
    }

    internal static HM_SurfaceFinish* GetSurfaceFinish(H_PieceArticle* a0)
    {
        return NativeHeap.Member<HM_SurfaceFinish>(a0, "GetSurfaceFinish");
    }

    internal static double GetWeightPerUnit(H_PieceArticle* a0)
    {
        return default;
    }
}
