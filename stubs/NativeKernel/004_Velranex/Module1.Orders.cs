// Native-kernel stand-in (not the project's code): the orders of the kernel that the order editor
// and the order articles of 004 read and write. An order's article lists are the lists the
// stand-in keeps for it (empty until something is put in them); values set on an order article
// are read back; prices and totals are the values kept for the order (zero until set).
using System;

internal static unsafe partial class Module1
{
    /// <summary>The order part of a kernel object.</summary>
    internal static H_OrderNew* H_OrderNew_Get(HP_VelranexPtObject* velranex) => NativeHeap.Member<H_OrderNew>(velranex, "Order");

    /// <summary>The order's list of length articles.</summary>
    internal static H_List* ocx(H_OrderNew* order) => NativeHeap.Member<H_List>(order, "LengthArticles");

    /// <summary>The order's list of piece articles.</summary>
    internal static H_List* ocw(H_OrderNew* order) => NativeHeap.Member<H_List>(order, "PieceArticles");

    /// <summary>The order's list of fixed glazings.</summary>
    internal static H_List* ocv(H_OrderNew* order) => NativeHeap.Member<H_List>(order, "FixedGlazings");

    /// <summary>The order's list of vulcanized frames.</summary>
    internal static H_List* ocu(H_OrderNew* order) => NativeHeap.Member<H_List>(order, "VulcanizedFrames");

    internal static int List_Count(H_List* list) => NativeHeap.Items(list).Count;

    internal static void* List_Get(H_List* list, int index) => (void*)NativeHeap.Items(list)[index];

    /// <summary>Takes the item out of the list.</summary>
    internal static void krf(H_List* list, void* item) => NativeHeap.Items(list).Remove((IntPtr)item);

    /// <summary>Prices the order's articles; the stand-in keeps the totals it was given.</summary>
    internal static void H_OrderNew_UpdatePrice(H_OrderNew* order, int force, int withErrorMessage)
    {
    }

    internal static double H_OrderNew_Total(H_OrderNew* order, string total) => NativeHeap.Get<double>(order, total);

    internal static void H_OrderNew_SaveArticles(H_OrderNew* order)
    {
    }

    internal static void H_OrderNew_RestoreDefaultOutputCurrency(H_OrderNew* order) => NativeHeap.Set(order, "OutputCurrency", (string)null);

    /// <summary>What the result of an order article is (a surface finish, ...).</summary>
    internal static H_ResultType oeg(H_OrderArticle* item) => NativeHeap.Get<H_ResultType>(item, "ResultType");

    /// <summary>The calculated quantity of an order article.</summary>
    internal static double oyw(H_OrderArticle* item) => NativeHeap.Get<double>(item, "QuantCalc");

    /// <summary>The quantity to order of an order article.</summary>
    internal static double oyx(H_OrderArticle* item) => NativeHeap.Get<double>(item, "QuantToOrder");

    /// <summary>Sets the quantity to order; with update the article's prices follow.</summary>
    internal static void oyv(H_OrderArticle* item, double quantity, int update) => NativeHeap.Set(item, "QuantToOrder", quantity);

    internal static double OrderArticle_Value(void* item, string name) => NativeHeap.Get<double>(item, name);

    internal static H_String* OrderArticle_Text(void* item, string name) => NativeHeap.Member<H_String>(item, name);

    internal static int OrderArticle_Modified_get(void* item, string value) => NativeHeap.Get<int>(item, "Modified" + value);

    internal static void OrderArticle_Modified_set(void* item, string value, int modified) => NativeHeap.Set(item, "Modified" + value, modified);

    /// <summary>The order item a fixed glazing comes from.</summary>
    internal static H_OrderArticle* OrderFixedGlazing_OrderItem(H_OrderFixedGlazing* item) => NativeHeap.Member<H_OrderArticle>(item, "OrderItem");

    /// <summary>The characters of a native string, valid until they are asked for again.</summary>
    internal static char* String_Chars(H_String* text) => text == null ? null : NativeHeap.Chars(text, "chars", H_String_Get(text));

    /// <summary>The kind of a fixed glazing.</summary>
    internal static FixedGlazingType oee(H_OrderArticle* item) => NativeHeap.Get<FixedGlazingType>(item, "FixedGlazingType");

    /// <summary>The shape of a fixed glazing.</summary>
    internal static GEOM_SHAPE_TYPE_T ozc(H_OrderArticle* item) => NativeHeap.Get<GEOM_SHAPE_TYPE_T>(item, "ShapeType");

    /// <summary>The first and second height of a fixed glazing's shape.</summary>
    internal static double oza(H_OrderArticle* item) => NativeHeap.Get<double>(item, "Height1");

    internal static double ozb(H_OrderArticle* item) => NativeHeap.Get<double>(item, "Height2");
}

internal static unsafe partial class Module1
{
    /// <summary>The kernel's id of the object of the type with the code: one id per object.</summary>
    internal static H_DbId* DbId_Get(int type, string code)
    {
        H_DbId* id = NativeHeap.Single<H_DbId>("DbId " + type + " " + code);
        NativeHeap.Set(id, "Code", code);
        return id;
    }
}

internal static unsafe partial class Module1
{
    /// <summary>A copy of a fixed glazing of an order, with its values.</summary>
    internal static H_OrderFixedGlazing* OrderFixedGlazing_Copy(H_OrderFixedGlazing* glazing)
    {
        H_OrderFixedGlazing* copy = NativeHeap.New<H_OrderFixedGlazing>();
        NativeHeap.Copy(copy, glazing, sizeof(H_OrderFixedGlazing));
        return copy;
    }

    internal static void OrderFixedGlazing_Assign(H_OrderFixedGlazing* target, H_OrderFixedGlazing* source) => NativeHeap.Copy(target, source, sizeof(H_OrderFixedGlazing));

    internal static void OrderFixedGlazing_Delete(H_OrderFixedGlazing* glazing) => NativeHeap.Free(glazing);
}

internal static unsafe partial class Module1
{
    /// <summary>A text of the order (its calculation tables, its exchange rates).</summary>
    internal static string H_OrderNew_Text(H_OrderNew* order, string name) => NativeHeap.Get<string>(order, name) ?? "";

    internal static void H_OrderNew_Text_set(H_OrderNew* order, string name, string value) => NativeHeap.Set(order, name, value);

    /// <summary>A formatted text of the order (delivery, comments).</summary>
    internal static H_String* H_OrderNew_String(H_OrderNew* order, string name) => NativeHeap.Member<H_String>(order, name);

    /// <summary>The order's prices are shown again.</summary>
    internal static void puv(H_OrderNew* order)
    {
    }

    /// <summary>Splitting an order by the criteria: the stand-in holds no criteria, so the order stays whole.</summary>
    internal static void H_OrderNew_Split(H_OrderNew* order)
    {
    }

    /// <summary>Printing or sending an order: the report engine and the mail service are not here.</summary>
    internal static void H_OrderNew_Output(H_OrderNew* order, int kind)
    {
    }

    /// <summary>The supplier's availabilities: no supplier service is here, so none changes.</summary>
    internal static void H_OrderNew_CheckAvailabilities(H_OrderNew* order)
    {
    }
}
