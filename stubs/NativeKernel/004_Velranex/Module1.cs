// Native-kernel stand-in (not the project's code): the native functions that the 004 code calls
// through the global Module1, with the signatures of their call sites. No licence or module is
// present. Objects opened by type and code are kept for the run (the same code gives the same
// object), values set on them are read back, and new objects are zeroed memory (see NativeHeap);
// the permanent data they make up is in Module1.PermanentData.cs. Language texts come from
// TranslateTxt.txt through 023's loader.
using System;
using System.Collections.Generic;
using System.Linq;

internal static unsafe partial class Module1
{
    private static readonly Dictionary<string, IntPtr> s_Objects = new Dictionary<string, IntPtr>();
    private static int s_NewCode;

    #region Memory

    internal static void* @new(ulong size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* block, ulong size)
    {
        NativeHeap.Free(block);
    }

    /// <summary>Releases a block of count elements of the given size (the allocator's deallocate).</summary>
    internal static void hph(void* block, ulong count, ulong size)
    {
        NativeHeap.Free(block);
    }

    internal static void hph(long block, ulong count, ulong size)
    {
        NativeHeap.Free((void*)block);
    }

    /// <summary>Destroys a native string.</summary>
    internal static void kbu(H_String* text)
    {
        NativeHeap.Destroy(text);
    }

    /// <summary>Compares two native strings.</summary>
    internal static bool lwn(H_String* left, H_String* right)
    {
        return NativeHeap.Get<string>(left, "text") == NativeHeap.Get<string>(right, "text");
    }

    // Destructors of native containers: the stand-in's containers hold nothing to release.
    internal static void itg(std.wo* container) => NativeHeap.Destroy(container);

    internal static void ivz(std.hp* container) => NativeHeap.Destroy(container);

    internal static void ixh(std.lv* container) => NativeHeap.Destroy(container);

    internal static void jag(std.bn* container) => NativeHeap.Destroy(container);

    internal static void jbj(std.zz* container) => NativeHeap.Destroy(container);

    internal static void htr(boost.gs* function) => NativeHeap.Destroy(function);

    #endregion

    #region The application object and its settings

    /// <summary>The application's object that the main window keeps.</summary>
    internal static HP_VelranexPtObject* VelranexPtObject_Get()
    {
        return NativeHeap.Single<HP_VelranexPtObject>("VelranexPtObject");
    }

    /// <summary>The application's settings.</summary>
    internal static IntPtr kcc()
    {
        return (IntPtr)NativeHeap.Single("kcc", 64);
    }

    internal static IntPtr hrn(IntPtr settings) => (IntPtr)NativeHeap.Member((void*)settings, "hrn", 64);

    internal static IntPtr myf(IntPtr settings) => (IntPtr)NativeHeap.Member((void*)settings, "myf", 64);

    internal static IntPtr myg(IntPtr settings) => (IntPtr)NativeHeap.Member((void*)settings, "myg", 64);

    /// <summary>Whether the order optimisation parameters are asked for.</summary>
    internal static int kes(IntPtr settings) => NativeHeap.Get<int>((void*)settings, "kes");

    /// <summary>The prefix mode of the application (1: the "K" prefix is preselected).</summary>
    internal static int lnu(IntPtr settings) => NativeHeap.Get<int>((void*)settings, "lnu");

    /// <summary>Whether deleting sends data to the recycle bin.</summary>
    internal static int lpi(IntPtr settings) => NativeHeap.Get<int>((void*)settings, "lpi");

    /// <summary>The kernel's object handler with the user configuration.</summary>
    internal static H_VelranexObjectHandler* UserConfiguration_ObjectHandler()
    {
        return NativeHeap.Single<H_VelranexObjectHandler>("UserConfiguration");
    }

    internal static bool IsClosedSystem(H_VelranexObjectHandler* configuration) => NativeHeap.Get<bool>(configuration, "IsClosedSystem");

    internal static bool IsUserGroupRestricted(H_VelranexObjectHandler* configuration) => NativeHeap.Get<bool>(configuration, "IsUserGroupRestricted");

    internal static bool kcp(H_VelranexObjectHandler* configuration) => NativeHeap.Get<bool>(configuration, "kcp");

    internal static bool Version_IsGreater2023Server360Local() => false;

    internal static string[] Prefix_Fabricator() => HeldPrefixes(null);

    internal static string[] Prefix_Partner() => HeldPrefixes(null);

    internal static string[] Prefix_PartnerForType(int type) => HeldPrefixes(type);

    internal static string[] Prefix_User() => HeldPrefixes(null);

    /// <summary>The prefixes (the part before the '/') of the codes held, of the type or of all, each once.</summary>
    private static string[] HeldPrefixes(int? type)
    {
        lock (s_Objects)
        {
            IEnumerable<string> codes = type == null ? s_Stored.Select(key => key.Substring(key.IndexOf('/') + 1)) : PermanentData_Codes(type.Value);
            return codes.Where(code => code.IndexOf('/') > 0).Select(code => code.Substring(0, code.IndexOf('/'))).Distinct().ToArray();
        }
    }

    internal static string[] Fabricator_Descriptions(int type, bool onlyCustomerData) => new string[0];

    internal static string ObjectHandler_FirstArticlePrefix(H_VelranexObjectHandler* handler, bool longPrefix, bool partner) => null;

    /// <summary>
    /// The text of the language text group in the program's language, as 023's loader reads it
    /// from TranslateTxt.txt; null when the group holds none, so the caller keeps its default.
    /// </summary>
    internal static string LanguageText_Get(string languageText, int code)
    {
        using (Kernel.dotnet.HN_Localization texts = new Kernel.dotnet.HN_Localization(languageText ?? ""))
        {
            // The loader formats the text with the arguments it is given: given its own
            // placeholders, it hands the text back as the file holds it, for the caller to format.
            return texts.FindID(code) ? texts.Translate(code, null, s_Placeholders) : null;
        }
    }

    private static readonly object[] s_Placeholders = { "{0}", "{1}", "{2}", "{3}", "{4}", "{5}", "{6}", "{7}", "{8}", "{9}" };

    internal static string[] Criteria_Texts(string criteria) => new string[0];

    internal static string PictureManager_CacheFolder() => null;

    internal static int MetaSession_AttributeCount(string attributeName) => 0;

    internal static string MetaSession_AttributeValue(string attributeName, int index) => "";

    internal static int MetaSession_AttributeID(string attributeName, int index) => 0;

    internal static string[] Document_DescriptionTranslations(int documentId) => new string[0];

    #endregion

    #region Permanent data

    internal static void PermanentData_ReleaseMemory(string id)
    {
    }

    /// <summary>Makes the permanent data the application's current one and marks it loaded.</summary>
    internal static bool Hc2AppSetPermanentDataPointer(HP_VelranexPtObject* application, HP_PermanentData* permanentData)
    {
        if (permanentData == null)
        {
            return false;
        }
        NativeHeap.Set(application, "permanentData", (IntPtr)permanentData);
        application->sc_clc_sup.sc_permanent_data.m_bLoaded = 1;
        return true;
    }

    internal static void HP_EnableEditForAllContainer(HP_VelranexPtObject* application, long first, long last)
    {
    }

    internal static string Hc3ExtGetCurrentFilename(HP_VelranexPtObject* application) => "";

    internal static H_DataBaseContainer* DataBaseContainer_Get() => NativeHeap.Single<H_DataBaseContainer>("DataBaseContainer");

    internal static int Choice_Count(int type, string code) => 0;

    internal static int Choice_ID(int type, string code, int index) => 0;

    internal static string Choice_Text(int type, string code, int index) => "";

    internal static string Choice_AlphaCode(int type, string code, int index) => "";

    /// <summary>Updates the orphans of the kind of permanent data.</summary>
    internal static void kba(VELRANEX_pt_type type)
    {
    }

    internal static void EPD_ImportArticles(bool pieceArticles, string fileName)
    {
    }

    internal static void EPD_ExportArticles(bool pieceArticles, string fileName)
    {
    }

    #endregion

    #region Objects of the permanent data

    /// <summary>The object of this type and code; opening it again gives the same object.</summary>
    internal static HP_VelranexPtObject* VelranexObject_Open(int type, string code)
    {
        string key = type + "/" + code;
        lock (s_Objects)
        {
            if (!s_Objects.TryGetValue(key, out IntPtr pointer))
            {
                // A piece article's object is the kernel's piece article (H_PieceArticle), the larger layout.
                s_Objects[key] = pointer = (IntPtr)NativeHeap.Alloc((ulong)Math.Max(sizeof(HP_VelranexPtObject), sizeof(H_PieceArticle)));
                NativeHeap.Set((void*)pointer, "code", code);
                if (type == (int)VELRANEX_pt_type.E_PT_JOBITEM)
                {
                    // A new job item is one piece.
                    NativeHeap.Set((void*)pointer, "Pricing.Quantity", 1.0);
                }
            }
            return (HP_VelranexPtObject*)pointer;
        }
    }

    /// <summary>The 3-D framework of a construction: the same one each time it is asked for.</summary>
    internal static H_3DFramework* VelranexObject_Framework(HP_VelranexPtObject* anObject)
    {
        return NativeHeap.Member<H_3DFramework>(anObject, "framework");
    }

    internal static void VelranexObject_Close(HP_VelranexPtObject* anObject)
    {
    }

    internal static bool VelranexObject_IsReadOnly(int type, string code) => false;

    /// <summary>A new code for an object of the type: the prefix "NEW" and the next number.</summary>
    internal static string VelranexObject_NewCode(int type)
    {
        return "NEW/" + System.Threading.Interlocked.Increment(ref s_NewCode);
    }

    internal static string VelranexObject_Description(HP_VelranexPtObject* anObject) => NativeHeap.Get<string>(anObject, "description");

    internal static void VelranexObject_SetDescription(HP_VelranexPtObject* anObject, string description)
    {
        NativeHeap.Set(anObject, "description", description);
        Job_Update(anObject);
    }

    internal static object VelranexObject_GetValue(HP_VelranexPtObject* anObject, string key) => NativeHeap.Get<object>(anObject, key);

    internal static void VelranexObject_SetValue(HP_VelranexPtObject* anObject, string key, object value) => NativeHeap.Set(anObject, key, value);

    /// <summary>Locks the object for this user; the stand-in has no other user, so it always can.</summary>
    internal static H_LockData* LockData_Lock(int type, string code)
    {
        H_LockData* lockData = NativeHeap.New<H_LockData>();
        lockData->m_bLocked = 1;
        return lockData;
    }

    internal static void LockData_Unlock(H_LockData* lockData)
    {
        NativeHeap.Free(lockData);
    }

    /// <summary>Whether this user holds the lock.</summary>
    internal static byte kcq(H_LockData* lockData)
    {
        return lockData == null ? (byte)0 : lockData->m_bLocked;
    }

    internal static void AddContentItem(H_ContentHandler* content, sbyte* code, sbyte* description)
    {
        NativeHeap.Items(content).Add((IntPtr)code);
    }

    internal static void Drawing_EnableTitleBlocks(HP_VelranexPtObject* drawing, string classificationId, bool showMessage)
    {
        NativeHeap.Set(drawing, "titleBlocks", classificationId);
    }

    #endregion

    #region Jobs

    /// <summary>The job of the object, with the object's number and description.</summary>
    internal static H_Job* H_Job_Get(HP_VelranexPtObject* anObject)
    {
        NativeHeap.Set(anObject, "job", (IntPtr)NativeHeap.Member<H_Job>(anObject, "job"));
        Job_Update(anObject);
        return NativeHeap.Member<H_Job>(anObject, "job");
    }

    /// <summary>
    /// Writes the object's number (the digits its code ends with) and description into its job,
    /// where the job has been asked for.
    /// </summary>
    private static void Job_Update(HP_VelranexPtObject* anObject)
    {
        H_Job* job = (H_Job*)NativeHeap.Get<IntPtr>(anObject, "job");
        if (job != null)
        {
            int.TryParse(System.Text.RegularExpressions.Regex.Match(NativeHeap.Get<string>(anObject, "code") ?? "", "[0-9]+$").Value, out job->m_iNumber);
            job->m_pDescription = NativeHeap.Chars(job, "description", VelranexObject_Description(anObject) ?? "");
        }
    }

    internal static void* H_Job_JobItem_get(H_Job* job) => NativeHeap.Member(job, "jobItem", 64);

    internal static void H_Job_CalculationTableFromDB_set(H_Job* job, bool fromDatabase) => NativeHeap.Set(job, "CalculationTableFromDB", fromDatabase);

    internal static void H_JobItem_CalculationTableCode_set(void* jobItem, int code) => NativeHeap.Set(jobItem, "CalculationTableCode", code);

    internal static void H_JobItem_CalculationTableFromDB_set(void* jobItem, bool fromDatabase) => NativeHeap.Set(jobItem, "CalculationTableFromDB", fromDatabase);

    internal static int H_JobItem_Price_get(void* jobItem) => NativeHeap.Get<int>(jobItem, "Price");

    internal static void H_Job_ResetPricing(H_Job* job)
    {
        if (job != null)
        {
            NativeHeap.Set(job, "Price", 0);
        }
    }

    internal static void JobItem_Replace(HP_VelranexPtObject* jobItem, int mode)
    {
    }

    /// <summary>The IFC export of a job: the construction engine that writes it is not here.</summary>
    internal static void Ifc_ExportJob(H_Job* job, HP_VelranexPtObject* jobItem, bool highDetail, bool onlyShowSettings)
    {
    }

    #endregion

    #region Dates, images and type references

    internal static uint muj(H_Date* date) => NativeHeap.Get<uint>(date, "year");

    internal static uint mui(H_Date* date) => NativeHeap.Get<uint>(date, "month");

    internal static uint muh(H_Date* date) => NativeHeap.Get<uint>(date, "day");

    /// <summary>Builds the image in place from the PNG bytes (copied).</summary>
    internal static H_Image* mqu(H_Image* image, byte* bytes, uint a, uint b, uint c, uint length)
    {
        byte[] copy = new byte[length];
        for (uint i = 0; i < length; i++)
        {
            copy[i] = bytes[i];
        }
        NativeHeap.Set(image, "png", copy);
        return image;
    }

    internal static H_TypeReference* mxl(H_FrameworkTypeReference* reference) => NativeHeap.Member<H_TypeReference>(reference, "typeReference");

    internal static VELRANEX_pt_type mxk(H_TypeReference* reference) => NativeHeap.Get<VELRANEX_pt_type>(reference, "objectType");

    internal static std.zz* mxj(H_TypeReference* reference) => NativeHeap.Member<std.zz>(reference, "typeClass");

    internal static void mxi(H_TypeReference* reference, std.zz* typeClass)
    {
        if (typeClass != null)
        {
            NativeHeap.Copy(NativeHeap.Member<std.zz>(reference, "typeClass"), typeClass, sizeof(std.zz));
        }
    }

    #endregion

    #region Dialogs of the kernel

    internal static StaticConstructInterfaceLib.IStaticConstructArticleContainer StaticConstruct_ArticleContainer()
    {
        return new StaticConstructInterfaceLib.ArticleContainer();
    }

    /// <summary>The codes of the supplier companies the permanent data holds.</summary>
    internal static string[] Supplier_Codes() => PermanentData_Codes((int)VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY);

    internal static string RtfViewer_Title(H_WinFormRtfViewer* viewer) => NativeHeap.Get<string>(viewer, "title");

    internal static string RtfViewer_Text(H_WinFormRtfViewer* viewer) => NativeHeap.Get<string>(viewer, "text");

    internal static string Help_Title(H_Help* help) => NativeHeap.Get<string>(help, "title");

    internal static string Help_Text(H_Help* help) => NativeHeap.Get<string>(help, "text");

    internal static string OrderNumberConfig_Prefix(HP_OrderNumberConfig* config) => NativeHeap.Get<string>(config, "prefix");

    internal static int OrderNumberConfig_NextNumber(HP_OrderNumberConfig* config) => NativeHeap.Get<int>(config, "nextNumber");

    internal static int OrderNumberConfig_Digits(HP_OrderNumberConfig* config) => NativeHeap.Get<int>(config, "digits");

    internal static void OrderNumberConfig_SetPrefix(HP_OrderNumberConfig* config, string prefix) => NativeHeap.Set(config, "prefix", prefix);

    internal static void OrderNumberConfig_SetNextNumber(HP_OrderNumberConfig* config, int number) => NativeHeap.Set(config, "nextNumber", number);

    internal static void OrderNumberConfig_SetDigits(HP_OrderNumberConfig* config, int digits) => NativeHeap.Set(config, "digits", digits);

    internal static int[] PrintAllDocuments_SelectedIds() => NativeHeap.Get<int[]>(NativeHeap.Single("PrintAllDocuments", 8), "selected") ?? new int[0];

    internal static int[] PrintAllDocuments_AvailableIds() => new int[0];

    internal static void PrintAllDocuments_SetSelectedIds(int[] ids) => NativeHeap.Set(NativeHeap.Single("PrintAllDocuments", 8), "selected", ids);

    /// <summary>Printing the documents of a job: the report engine that prints them is not here.</summary>
    internal static void PrintAllDocuments_Print(H_Job* job, int[] ids)
    {
    }

    internal static string LocalSourcing_FileCode(string fileName) => "";

    internal static string LocalSourcing_FileDescription(string fileName) => "";

    /// <summary>Imports the article sets of the file: 0, as the kernel holds no permanent data to import into.</summary>
    internal static int LocalSourcing_Import(string fileName, bool deleteBeforeReplace) => 0;

    internal static string[] TypeReference_ClassNames(int objectType) => new string[0];

    /// <summary>The set of type classes: the class numbers kept in the set's block.</summary>
    internal static void TypeClass_Add(std.zz* typeClass, int number)
    {
        if (!NativeHeap.Items(typeClass).Contains((IntPtr)number))
        {
            NativeHeap.Items(typeClass).Add((IntPtr)number);
        }
    }

    internal static bool TypeClass_Contains(std.zz* typeClass, int number) => NativeHeap.Items(typeClass).Contains((IntPtr)number);

    internal static void TypeClass_Copy(std.zz* target, std.zz* source)
    {
        List<IntPtr> items = NativeHeap.Items(target);
        items.Clear();
        items.AddRange(NativeHeap.Items(source));
    }

    internal static H_String* FormLanguageText_Text(HP_FormLanguageText* languageText) => NativeHeap.Member<H_String>(languageText, "text");

    internal static string H_String_Get(H_String* text) => NativeHeap.Get<string>(text, "text") ?? "";

    /// <summary>The native string's characters (c_str), valid until the string is read this way again.</summary>
    internal static sbyte* kch(H_String* text)
    {
        System.Runtime.InteropServices.Marshal.FreeHGlobal(NativeHeap.Get<IntPtr>(text, "c_str"));
        IntPtr chars = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(H_String_Get(text));
        NativeHeap.Set(text, "c_str", chars);
        return (sbyte*)chars;
    }

    internal static void H_String_Set(H_String* text, string value) => NativeHeap.Set(text, "text", value);

    #endregion

    #region Clipboard, native views

    /// <summary>Writes the object into the buffer: the stand-in keeps its values with the buffer.</summary>
    internal static void VelranexObject_Write(IH_MemoryWriter* mem, HP_VelranexPtObject* anObject)
    {
        NativeHeap.Items(mem).Add((IntPtr)anObject);
    }

    internal static void VelranexObject_Read(IH_MemoryReader* mem, HP_VelranexPtObject* anObject)
    {
        List<IntPtr> items = NativeHeap.Items(mem);
        if (items.Count > 0 && anObject != null)
        {
            NativeHeap.Copy(anObject, (void*)items[0], sizeof(HP_VelranexPtObject));
            items.RemoveAt(0);
        }
    }

    internal static int VelranexObject_BufferSize(HP_VelranexPtObject* anObject) => sizeof(HP_VelranexPtObject);

    // The native selection view of a construction (an MFC window): it holds no selection here.
    internal static void mhu(H_SelectionPartsOfWindowView* view, H_Construction* construction) => NativeHeap.Set(view, "construction", (IntPtr)construction);

    internal static void mht(H_SelectionPartsOfWindowView* view) => NativeHeap.Set(view, "mode", 1);

    internal static void mhq(H_SelectionPartsOfWindowView* view) => NativeHeap.Set(view, "mode", 2);

    internal static void mhs(H_SelectionPartsOfWindowView* view) => NativeHeap.Set(view, "construction", IntPtr.Zero);

    internal static HG_List* mhr(H_SelectionPartsOfWindowView* view) => NativeHeap.Member<HG_List>(view, "selection");

    internal static void* mhl(H_ViewWnd* view) => NativeHeap.Member(view, "display", 64);

    internal static void mhp(void* display, int show) => NativeHeap.Set(display, "showInfillIds", show);

    internal static void mho(H_SelectionPartsOfWindowView* view)
    {
    }

    internal static void mhn(H_SelectionPartsOfWindowView* view) => NativeHeap.Items(NativeHeap.Member<HG_List>(view, "selection")).Clear();

    #endregion

    /// <summary>The hatch patterns of the permanent data: none are loaded.</summary>
    internal static string[] Hatch_Descriptions() => new string[0];

    internal static string[] Hatch_Patterns() => new string[0];

    #region Addresses

    /// <summary>Builds the address of the database id in the memory: an empty address.</summary>
    internal static H_Address* ksw(H_Address* memory, H_DbId* id)
    {
        NativeHeap.Set(memory, "id", (IntPtr)id);
        return memory;
    }

    /// <summary>Reads the address's data from the database.</summary>
    internal static void mkm(H_Address* address)
    {
    }

    /// <summary>Copies the type id into the result.</summary>
    internal static H_DbTypeId* khn(H_DbTypeId* result, H_DbTypeId* source)
    {
        NativeHeap.Copy(result, source, sizeof(H_DbTypeId));
        return result;
    }

    /// <summary>Assigns the type id.</summary>
    internal static void khm(H_DbTypeId* target, H_DbTypeId* source)
    {
        NativeHeap.Copy(target, source, sizeof(H_DbTypeId));
    }

    #endregion

    #region Variables of a job item

    // A variable expression keeps its fields (name, export flag, value, expression, ...) as texts
    // with its native object; a field never set reads as "".
    internal static string VariableExpr_Value(H_VariableExpression* expression, string field) => NativeHeap.Get<string>(expression, field) ?? "";

    internal static void VariableExpr_SetValue(H_VariableExpression* expression, string field, string value) => NativeHeap.Set(expression, field, value);

    internal static H_Help* VariableExpr_Help(H_VariableExpression* expression) => NativeHeap.Member<H_Help>(expression, "help");

    /// <summary>The type id of a database code variable.</summary>
    internal static H_DbTypeId* mlg(H_VariableDbTypIdExpression* expression) => NativeHeap.Member<H_DbTypeId>(expression, "typeId");

    internal static void nac(H_DbTypeId* typeId, VELRANEX_pt_type type) => NativeHeap.Set(typeId, "type", type);

    internal static VELRANEX_pt_type nad(H_DbTypeId* typeId) => NativeHeap.Get<VELRANEX_pt_type>(typeId, "type");

    #endregion

    #region Jobs

    /// <summary>The calculation tables of the permanent data ("prefix/code" and description): none are loaded.</summary>
    internal static IEnumerable<string[]> CalculationTable_List() => new string[0][];

    internal static void H_Job_CalculationTable_set(H_Job* job, string prefix, string code)
    {
        NativeHeap.Set(job, "CalculationTablePrefix", prefix);
        NativeHeap.Set(job, "CalculationTableCode", code);
    }

    /// <summary>The currency of the job's prices: the one of its calculation table, none without data.</summary>
    internal static string H_Job_Currency_get(H_Job* job) => NativeHeap.Get<string>(job, "Currency") ?? "";

    // The price details and the carbon footprint of a job are reports that the kernel prints; the
    // report engine is not here.
    internal static void Job_ShowPriceDetails(H_Job* job)
    {
    }

    internal static void Job_ShowCarbonFootprint(H_Job* job)
    {
    }

    #endregion

    #region Fixed glazing variables

    internal static FixedGlazingType FixedGlazingExpr_Type(H_VariableFixedGlazingExpression* expression) => NativeHeap.Get<FixedGlazingType>(expression, "glazingType");

    /// <summary>Sets the type of the fixed glazing.</summary>
    internal static void nqq(H_VariableFixedGlazingExpression* expression, FixedGlazingType type) => NativeHeap.Set(expression, "glazingType", type);

    /// <summary>The kernel's editor of the glazing type (a native dialog, not rebuilt): the glazing stays as it is.</summary>
    internal static void nqr(H_VariableFixedGlazingExpression* expression)
    {
    }

    /// <summary>The U-value configuration of the permanent data.</summary>
    internal static void* UValueConfig() => NativeHeap.Single("UValueConfig", 64);

    /// <summary>Whether the U-value configuration leaves out the Psi value: it does not unless set.</summary>
    internal static bool pjf(void* config) => NativeHeap.Get<bool>(config, "withoutPsi");

    #endregion

    #region Storing objects

    // Objects are kept for the run where they are opened (see VelranexObject_Open): storing one
    // is the kernel's database transaction around it, which holds nothing more here.

    /// <summary>The database session the transactions run in.</summary>
    internal static void* jzg() => NativeHeap.Single("DatabaseSession", 64);

    /// <summary>Begins a transaction.</summary>
    internal static void kar(void* session) => NativeHeap.Set(session, "inTransaction", true);

    /// <summary>Commits the transaction.</summary>
    internal static void kai(void* session) => NativeHeap.Set(session, "inTransaction", false);

    /// <summary>Rolls the transaction back.</summary>
    internal static void kah(void* session) => NativeHeap.Set(session, "inTransaction", false);

    /// <summary>The error record of a call that reports none.</summary>
    internal static void* NoError() => NativeHeap.Single("NoError", 64);

    /// <summary>Stores the object; 0 when stored (-1 is a failure).</summary>
    internal static int kal(HP_VelranexPtObject* anObject, void* error, int flags, int options)
    {
        VelranexObject_Save(anObject);
        return 0;
    }

    /// <summary>The lock the object holds after it was stored.</summary>
    internal static H_LockData* kit(HP_VelranexPtObject* anObject) => NativeHeap.Member<H_LockData>(anObject, "lock");

    /// <summary>
    /// Edits the report in the report generator the program's interface opens; the text keeps the
    /// report data it saves (new until some is saved).
    /// </summary>
    internal static bool FormLanguageText_EditReport(HP_FormLanguageText* languageText)
    {
        Kernel.dotnet.WYSIWYGDataPtr report = NativeHeap.Get<Kernel.dotnet.WYSIWYGDataPtr>(languageText, "report");
        if (report == null)
        {
            NativeHeap.Set(languageText, "report", report = Kernel.dotnet.WYSIWYGDataPtr.Create());
        }
        return ((HN_KernelDotNetVelranexInterface)Kernel.dotnet.HN_IKernelDotNetVelranexInterface.getInstance()).EditWYSIWYGReport(report, NativeHeap.Get<string>(languageText, "code"), report.GetReportData() == null);
    }

    /// <summary>Whether the text holds a saved report (a new report holds none).</summary>
    internal static bool FormLanguageText_HasReport(HP_FormLanguageText* languageText) => NativeHeap.Get<Kernel.dotnet.WYSIWYGDataPtr>(languageText, "report")?.GetReportData() != null;

    #endregion

    #region Drawings and calculation items

    /// <summary>Brings the drawing up to date: the kernel's drawing holds nothing to update here.</summary>
    internal static void Drawing_Update(H_Drawing* drawing)
    {
    }

    /// <summary>Paints the drawing into the device context: the kernel's renderer is not here, nothing is drawn.</summary>
    internal static void Drawing_Paint(H_Drawing* drawing, H_CsysOn3D* csys, IntPtr hdc, int width, int height)
    {
    }

    /// <summary>The calculation variable of a calculation item (its id string).</summary>
    internal static H_String* mkr(H_CalculationItem* item) => NativeHeap.Member<H_String>(item, "variable");

    /// <summary>The characters of a native string.</summary>
    internal static sbyte* mks(H_String* text) => kch(text);

    /// <summary>The number of decimals of a calculation item.</summary>
    internal static int* mkn(H_CalculationItem* item) => NativeHeap.Member<int>(item, "digits");

    #endregion
}
