// Native-kernel stand-in (not the project's code): the native functions that the 023 wrappers
// call through NativeKernel, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class NativeKernel
{
    internal static double* CrossSectionDimensionConfig_Distance(H_CrossSectionDimensionConfig* a0)
    {
        return NativeHeap.Member<double>(a0, "CrossSectionDimensionConfig_Distance");
    }

    internal static void* CrossSectionDimensionConfig_Prefix(H_CrossSectionDimensionConfig* a0)
    {
        return NativeHeap.Member(a0, "CrossSectionDimensionConfig_Prefix", 64);
    }

    internal static short* CrossSectionDimensionConfig_Rank(H_CrossSectionDimensionConfig* a0)
    {
        return NativeHeap.Member<short>(a0, "CrossSectionDimensionConfig_Rank");
    }

    internal static void* CrossSectionDimensionConfig_ViewInside(H_CrossSectionDimensionConfig* a0)
    {
        return NativeHeap.Member(a0, "CrossSectionDimensionConfig_ViewInside", 64);
    }

    internal static void* CrossSectionDimensionConfig_ViewOutside(H_CrossSectionDimensionConfig* a0)
    {
        return NativeHeap.Member(a0, "CrossSectionDimensionConfig_ViewOutside", 64);
    }

    internal static H_CrossSectionDimensionConfig* CrossSectionDimensionConfigList_Get(H_CrossSectionDimensionConfigList* a0, E_DimensionType a1)
    {
        return NativeHeap.Member<H_CrossSectionDimensionConfig>(a0, "CrossSectionDimensionConfigList_Get/" + a1);
    }

    internal static int CrossSectionDimensionConfigList_GetViewInside(H_CrossSectionDimensionConfigList* a0)
    {
        return Flag_Get(CrossSectionDimensionConfigList_ViewInside(a0));
    }

    internal static int CrossSectionDimensionConfigList_GetViewOutside(H_CrossSectionDimensionConfigList* a0)
    {
        return Flag_Get(CrossSectionDimensionConfigList_ViewOutside(a0));
    }

    internal static void* CrossSectionDimensionConfigList_ViewInside(H_CrossSectionDimensionConfigList* a0)
    {
        return NativeHeap.Member(a0, "CrossSectionDimensionConfigList_ViewInside", 64);
    }

    internal static void* CrossSectionDimensionConfigList_ViewOutside(H_CrossSectionDimensionConfigList* a0)
    {
        return NativeHeap.Member(a0, "CrossSectionDimensionConfigList_ViewOutside", 64);
    }

    internal static void Delete(void* a0, ulong a1)
    {
        NativeHeap.Free(a0);
    }

    internal static void ExcelIO_Destroy(H_ExcelIO* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static void ExcelIO_Export(H_ExcelIO* a0, char* a1)
    {
    }

    internal static int Flag_Get(void* a0)
    {
        return *(int*)a0;
    }

    internal static void Flag_Set(void* a0, int a1)
    {
        *(int*)a0 = a1;
    }

    internal static void Layer_SetSelected(HGM_Layer* a0, bool a1)
    {
    }

    internal static void Layer_SetVisible(HGM_Layer* a0, bool a1)
    {
    }

    internal static char* String_CStr(void* a0)
    {
        return Module1.StdString_CStr(a0);
    }
}
