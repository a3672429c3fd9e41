// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through NativeMethods, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class NativeMethods
{
    internal static int aclg(void* a0)
    {
        return default;
    }

    internal static void* NoError()
    {
        return NativeHeap.Single("NoError", 64);
    }

    internal static List<Kernel.dotnet.wrapper.Material> osh(void* a0)
    {
        return new List<Kernel.dotnet.wrapper.Material>();
    }

    internal static void* skn()
    {
        return NativeHeap.Single("skn", 64);
    }

    internal static char* sku(void* a0)
    {
        return null;
    }

    internal static char* slu(void* a0)
    {
        return null;
    }

    internal static HP_LengthArticle* snp(void* a0, void* a1, void* a2)
    {
        return NativeHeap.Member<HP_LengthArticle>(a0, "snp/" + (long)a1 + "/" + (long)a2);
    }

    internal static int sse(void* a0)
    {
        return default;
    }

    internal static void* swr(H_EPD_Collection* a0)
    {
        return NativeHeap.Member(a0, "swr", 64);
    }

    internal static void* sws(H_EPD_Collection* a0)
    {
        return NativeHeap.Member(a0, "sws", 64);
    }

    internal static void* swt(H_EPD_Collection* a0)
    {
        return NativeHeap.Member(a0, "swt", 64);
    }

    internal static void* swu(H_EPD_Collection* a0)
    {
        return NativeHeap.Member(a0, "swu", 64);
    }

    internal static void* swv(H_EPD_Collection* a0)
    {
        return NativeHeap.Member(a0, "swv", 64);
    }

    internal static void* sxc(void* a0)
    {
        return NativeHeap.Member(a0, "sxc", 64);
    }

    internal static int sxd(H_Part* a0)
    {
        return default;
    }

    internal static void* sxe(H_FramePart* a0)
    {
        return NativeHeap.Member(a0, "sxe", 64);
    }

    internal static double sxf(H_FramePart* a0)
    {
        return default;
    }

    internal static double sxg(H_FramePart* a0)
    {
        return default;
    }

    internal static void* sxh(H_FramePart* a0)
    {
        return NativeHeap.Member(a0, "sxh", 64);
    }

    internal static double sxl(H_LCATransport* a0)
    {
        return default;
    }

    internal static int sxo(H_LCATransport* a0)
    {
        return default;
    }

    internal static int sxq(H_LengthArticle* a0)
    {
        return default;
    }

    internal static double sxr(H_LengthArticle* a0)
    {
        return default;
    }

    internal static HM_SurfaceFinish* sxs(H_LengthArticle* a0)
    {
        return NativeHeap.Member<HM_SurfaceFinish>(a0, "sxs");
    }

    internal static int sxu(HP_LengthArticle* a0)
    {
        return default;
    }

    internal static int sya(H_LengthArticleSet* a0)
    {
        return default;
    }

    internal static int syb(H_LengthArticleSet* a0)
    {
        return default;
    }

    internal static int syc(H_LengthArticleSet* a0)
    {
        return default;
    }

    internal static int syd(H_LengthArticleSet* a0)
    {
        return default;
    }

    internal static void* sye(void* a0)
    {
        return NativeHeap.Member(a0, "sye", 64);
    }

    internal static void* syg(void* a0)
    {
        return NativeHeap.Member(a0, "syg", 64);
    }

    internal static void syh(H_RodPart* a0)
    {
    }

    internal static void syi(H_Rod* a0)
    {
    }

    internal static void syj(H_LengthArticleSet* a0)
    {
    }

    internal static int syk(H_LengthArticleSet* a0)
    {
        return default;
    }

    internal static void* sys(H_LengthArticleSet* a0)
    {
        return NativeHeap.Member(a0, "sys", 64);
    }

    internal static Kernel.dotnet.wrapper.StockStatus* syu(H_LengthArticle1* a0)
    {
        return NativeHeap.Member<Kernel.dotnet.wrapper.StockStatus>(a0, "syu");
    }

    internal static void* syw(H_LengthArticleZone* a0)
    {
        return NativeHeap.Member(a0, "syw", 64);
    }

    internal static void* syx(H_LengthArticleZone* a0)
    {
        return NativeHeap.Member(a0, "syx", 64);
    }

    internal static int syy(H_LengthArticleZone* a0)
    {
        return default;
    }

    internal static void* sza(H_LengthArticleZone* a0)
    {
        return NativeHeap.Member(a0, "sza", 64);
    }

    internal static void szb(H_LengthArticleZone* a0)
    {
    }

    internal static void* szc(void* a0)
    {
        return NativeHeap.Member(a0, "szc", 64);
    }

    internal static int szd(void* a0)
    {
        return default;
    }

    internal static int sze(void* a0)
    {
        return default;
    }

    internal static int szf(void* a0)
    {
        return default;
    }

    internal static void* szg(void* a0)
    {
        return NativeHeap.Member(a0, "szg", 64);
    }

    internal static void* szh(void* a0)
    {
        return NativeHeap.Member(a0, "szh", 64);
    }

    internal static void* tbw(void* a0)
    {
        return NativeHeap.Member(a0, "tbw", 64);
    }

    internal static double tby(H_LengthPartComponents* a0, int a1)
    {
        return default;
    }

    internal static int tbz(void* a0)
    {
        return default;
    }

    internal static void* tcf(H_LengthPartComponents* a0, int a1)
    {
        return NativeHeap.Member(a0, "tcf/" + a1, 64);
    }

    internal static double tsg(H_RodPart* a0)
    {
        return default;
    }

    internal static int tsh(H_RodPart* a0)
    {
        return default;
    }

    internal static double tsi(H_RodPart* a0)
    {
        return default;
    }

    internal static double tsj(H_RodPart* a0)
    {
        return default;
    }

    internal static int tsk(H_RodPart* a0)
    {
        return default;
    }

    internal static int tsl(H_RodPart* a0)
    {
        return default;
    }

    internal static int tsm(H_RodPart* a0)
    {
        return default;
    }

    internal static void* tsn(H_RodPart* a0)
    {
        return NativeHeap.Member(a0, "tsn", 64);
    }

    internal static Kernel.dotnet.H_JobItemPtr tso(H_RodPart* a0)
    {
        return default;
    }

    internal static H_LengthPart* tsp(H_RodPart* a0)
    {
        return NativeHeap.Member<H_LengthPart>(a0, "tsp");
    }

    internal static int tsq(H_RodPart* a0)
    {
        return default;
    }

    internal static H_ArticleEnd* tsr(H_RodPart* a0)
    {
        return NativeHeap.Member<H_ArticleEnd>(a0, "tsr");
    }

    internal static H_ArticleEnd* tss(H_RodPart* a0)
    {
        return NativeHeap.Member<H_ArticleEnd>(a0, "tss");
    }

    internal static double tst(H_RodPart* a0)
    {
        return default;
    }

    internal static double txk(H_Rod* a0)
    {
        return default;
    }

    internal static double txl(H_Rod* a0)
    {
        return default;
    }

    internal static int txm(H_Rod* a0)
    {
        return default;
    }

    internal static double txr(H_Rod* a0)
    {
        return default;
    }

    internal static double txs(H_Rod* a0)
    {
        return default;
    }

    internal static void* tzb(H_TreatmentInformation* a0)
    {
        return NativeHeap.Member(a0, "tzb", 64);
    }

    internal static Kernel.dotnet.wrapper.TreatmentMode* tzc(H_TreatmentInformation* a0)
    {
        return NativeHeap.Member<Kernel.dotnet.wrapper.TreatmentMode>(a0, "tzc");
    }

    internal static double* tzd(H_TreatmentInformation* a0)
    {
        return NativeHeap.Member<double>(a0, "tzd");
    }
}
