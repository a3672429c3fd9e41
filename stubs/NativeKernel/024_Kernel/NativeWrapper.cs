// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through NativeWrapper, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class NativeWrapper
{
    internal static void freeHJob(H_Job* a0)
    {
    }

    internal static void* getAccompanyingLetter(H_Job* a0)
    {
        return NativeHeap.Member(a0, "getAccompanyingLetter", 64);
    }

    internal static double getAdjustmentAmount(H_Job* a0)
    {
        return default;
    }

    internal static H_Address* getArchitectAddress(H_Job* a0)
    {
        return NativeHeap.Member<H_Address>(a0, "getArchitectAddress");
    }

    internal static NativeDbId* getArchitectAddressId(H_Job* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "getArchitectAddressId");
    }

    internal static H_Address* getBuildingOwnerAddress(H_Job* a0)
    {
        return NativeHeap.Member<H_Address>(a0, "getBuildingOwnerAddress");
    }

    internal static NativeDbId* getBuildingOwnerAddressId(H_Job* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "getBuildingOwnerAddressId");
    }

    /// <summary>The job's description (a native string).</summary>
    internal static void* getCodeJob(H_Job* a0)
    {
        return &a0->m_pDescription;
    }

    internal static void* getCosts(H_Job* a0)
    {
        return NativeHeap.Member(a0, "getCosts", 64);
    }

    internal static void* getCustomDateName(H_Job* a0)
    {
        return NativeHeap.Member(a0, "getCustomDateName", 64);
    }

    internal static H_Address* getCustomerAddress(H_Job* a0)
    {
        return NativeHeap.Member<H_Address>(a0, "getCustomerAddress");
    }

    internal static NativeDbId* getCustomerAddressId(H_Job* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "getCustomerAddressId");
    }

    internal static int getDecimalDigitsNumber(void* a0)
    {
        return default;
    }

    internal static double getDiscount(H_Job* a0)
    {
        return default;
    }

    internal static H_Address* getJobAddress(H_Job* a0)
    {
        return NativeHeap.Member<H_Address>(a0, "getJobAddress");
    }

    internal static NativeDbId* getJobAddressId(H_Job* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "getJobAddressId");
    }

    internal static int getJobNumber(H_Job* a0)
    {
        return a0->m_iNumber;
    }

    internal static void* getLCATransports(H_Job* a0)
    {
        return NativeHeap.Member(a0, "getLCATransports", 64);
    }

    internal static H_Need* getNeed(H_Job* a0)
    {
        return NativeHeap.Member<H_Need>(a0, "getNeed");
    }

    internal static H_LCATransport* getNextLCATransport(void* a0)
    {
        return NativeHeap.Member<H_LCATransport>(a0, "getNextLCATransport");
    }

    internal static int getOptimisationBatchNumber(H_Job* a0)
    {
        return default;
    }

    internal static void* getOrderArticlePrice(H_OrderArticle* a0, int a1)
    {
        return NativeHeap.Member(a0, "getOrderArticlePrice/" + a1, 64);
    }

    internal static int getOrderArticleQuantity(H_OrderArticle* a0)
    {
        return default;
    }

    internal static double getOrderFixedGlazingArea(H_OrderFixedGlazing* a0)
    {
        return default;
    }

    internal static void* getOrderFixedGlazingComposition(void* a0)
    {
        return NativeHeap.Member(a0, "getOrderFixedGlazingComposition", 64);
    }

    internal static void* getOrderFixedGlazingDetailledDescription(H_OrderFixedGlazing* a0)
    {
        return NativeHeap.Member(a0, "getOrderFixedGlazingDetailledDescription", 64);
    }

    internal static void* getOrderFixedGlazingGlass(H_OrderFixedGlazing* a0)
    {
        return NativeHeap.Member(a0, "getOrderFixedGlazingGlass", 64);
    }

    internal static double getOrderFixedGlazingHeight1(H_OrderFixedGlazing* a0)
    {
        return default;
    }

    internal static double getOrderFixedGlazingHeight2(H_OrderFixedGlazing* a0)
    {
        return default;
    }

    internal static void* getOrderFixedGlazingJobNumber(void* a0)
    {
        return NativeHeap.Member(a0, "getOrderFixedGlazingJobNumber", 64);
    }

    internal static void* getOrderFixedGlazingLetter(H_OrderFixedGlazing* a0)
    {
        return NativeHeap.Member(a0, "getOrderFixedGlazingLetter", 64);
    }

    internal static int getOrderFixedGlazingNumberInfo(H_OrderFixedGlazing* a0)
    {
        return default;
    }

    internal static double getOrderFixedGlazingRectangleArea(H_OrderFixedGlazing* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.GlassShape getOrderFixedGlazingShape(H_OrderFixedGlazing* a0)
    {
        return default;
    }

    internal static void* getOrderFixedGlazingShapeModel(H_OrderFixedGlazing* a0)
    {
        return NativeHeap.Member(a0, "getOrderFixedGlazingShapeModel", 64);
    }

    internal static void* getOrderFixedGlazingShapeNumber(void* a0)
    {
        return NativeHeap.Member(a0, "getOrderFixedGlazingShapeNumber", 64);
    }

    internal static double getOrderFixedGlazingWidth(H_OrderFixedGlazing* a0)
    {
        return default;
    }

    internal static double getOrderLengthAluWeightBarLM(H_OrderLengthArticle* a0)
    {
        return default;
    }

    internal static double getOrderLengthLength(H_OrderArticle* a0)
    {
        return default;
    }

    internal static void* getOrderLengthPopulatedArticle(H_OrderLengthArticle* a0)
    {
        return NativeHeap.Member(a0, "getOrderLengthPopulatedArticle", 64);
    }

    internal static double getOrderLengthPriceWeightKgLM(H_OrderLengthArticle* a0)
    {
        return default;
    }

    internal static double getOrderLengthWeightBarLM(H_OrderLengthArticle* a0)
    {
        return default;
    }

    internal static void* getOrderPiecePopulatedArticle(H_OrderPieceArticle* a0)
    {
        return NativeHeap.Member(a0, "getOrderPiecePopulatedArticle", 64);
    }

    internal static int getOrderPiecePackageUnit(H_OrderArticle* a0)
    {
        return default;
    }

    internal static int getOrderPieceQuantityPackage(H_OrderArticle* a0)
    {
        return default;
    }

    internal static int getOrderPieceQuantityToOrder(H_OrderArticle* a0)
    {
        return default;
    }

    internal static int getOrderPieceQuantityWanted(H_OrderArticle* a0)
    {
        return default;
    }

    internal static void* getPriceStiff(HP_UserConfiguration* a0)
    {
        return NativeHeap.Member(a0, "getPriceStiff", 64);
    }

    internal static double getPriceValue(void* a0)
    {
        return default;
    }

    internal static void* getRemarkAfterOffer(H_Job* a0)
    {
        return NativeHeap.Member(a0, "getRemarkAfterOffer", 64);
    }

    internal static void* getRemarkBeforeOffer(H_Job* a0)
    {
        return NativeHeap.Member(a0, "getRemarkBeforeOffer", 64);
    }

    internal static void* getRemarks(H_Job* a0)
    {
        return NativeHeap.Member(a0, "getRemarks", 64);
    }

    internal static NativeDbId* getResponsibleAddressId(H_Job* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "getResponsibleAddressId");
    }

    internal static NativeDbId* getSalesmanAddressId(H_Job* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "getSalesmanAddressId");
    }

    internal static NativeDbId* getSupplierCode(void* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "getSupplierCode");
    }

    internal static double getTotalAreaJob(H_Job* a0)
    {
        return default;
    }

    internal static double getTotalPriceExclTaxes(H_Job* a0)
    {
        return default;
    }

    internal static double getTotalPriceInclTaxes(H_Job* a0)
    {
        return default;
    }

    internal static double getUGlobalAverage(H_Job* a0)
    {
        return default;
    }

    internal static HP_UserConfiguration* getUserConfiguration()
    {
        return NativeHeap.Single<HP_UserConfiguration>("getUserConfiguration");
    }

    internal static bool isAluminiumWeight(H_OrderLengthArticle* a0)
    {
        return default;
    }

    internal static int isDiscountSpread(void* a0)
    {
        return default;
    }

    internal static int isUValueActivated(H_Job* a0)
    {
        return default;
    }

    /// <summary>The characters of the native string without leading and trailing blanks; null for a string never set.</summary>
    internal static char* trimString(void* a0)
    {
        char* chars = *(char**)a0;
        return chars == null ? null : NativeHeap.Chars(a0, "trimString", new string(chars).Trim());
    }
}
