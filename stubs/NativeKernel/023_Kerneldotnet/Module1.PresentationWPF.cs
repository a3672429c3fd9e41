// Native-kernel stand-in (not the project's code): what the WPF dialogs (043) ask of the kernel:
// addresses and their ids, choice lists. The database, the kernel's pickers and its configured
// lists are not here: the addresses are the ones saved in this run, the lists start empty.
using System;
using System.Collections.Generic;
using Kernel.dotnet;

internal unsafe partial class Module1
{
    private static readonly HashSet<string> SavedAddressIds = new HashSet<string>();

    /// <summary>Stores the address: its id is taken from then on.</summary>
    internal static bool Address_Save(H_Address* address)
    {
        lock (SavedAddressIds)
            SavedAddressIds.Add(NativeHeap.Get<string>(gkh(address), "text") ?? string.Empty);
        return true;
    }

    internal static bool Address_IdExists(char* id)
    {
        lock (SavedAddressIds)
            return SavedAddressIds.Contains(new string(id));
    }

    /// <summary>The kernel's address picker is not here: cancelled.</summary>
    internal static H_Address* Address_Select()
    {
        return null;
    }

    internal static int Address_DefaultCountry()
    {
        return 0;
    }

    internal static char* Address_Brand(H_Address* address)
    {
        return NativeHeap.Chars(address, "brand", NativeHeap.Get<string>(address, "brand") ?? string.Empty);
    }

    /// <summary>The address types the database defines: none here.</summary>
    internal static Dictionary<int, string> Address_Types()
    {
        return new Dictionary<int, string>();
    }

    internal static void DbId_Assign(H_DbId* target, H_DbId* source)
    {
        NativeHeap.Set(target, "text", NativeHeap.Get<string>(source, "text"));
    }

    /// <summary>One entry of a choice list.</summary>
    internal sealed class ChoiceEntry
    {
        public int Id;
        public Dictionary<int, string> Short = new Dictionary<int, string>();
        public Dictionary<int, string> Long = new Dictionary<int, string>();
    }

    private static readonly Dictionary<string, IntPtr> Choices = new Dictionary<string, IntPtr>();

    /// <summary>The choice list of the permanent data with the id, or null: none is configured here.</summary>
    internal static HP_Choice* Choice_Get(char* id, bool showError, int openMode)
    {
        lock (Choices)
            return Choices.TryGetValue(new string(id), out IntPtr choice) ? (HP_Choice*)choice : null;
    }

    /// <summary>The choice lists stay in the permanent data: closing one frees nothing.</summary>
    internal static void Choice_Release(HP_Choice* choice)
    {
    }

    internal static HM_LanguageText* Choice_LanguageText(HP_Choice* choice)
    {
        return NativeHeap.Member<HM_LanguageText>(choice, "languageText");
    }

    private static List<ChoiceEntry> ChoiceEntries(HM_LanguageText* text)
    {
        List<ChoiceEntry> entries = NativeHeap.Get<List<ChoiceEntry>>(text, "choices");
        if (entries == null)
            NativeHeap.Set(text, "choices", entries = new List<ChoiceEntry>());
        return entries;
    }

    internal static void LanguageText_ResetList(HM_LanguageText* text)
    {
        NativeHeap.Set(text, "next", 0);
    }

    internal static bool LanguageText_NextChoice(HM_LanguageText* text, int language, char** shortText, char** longText, int* id)
    {
        List<ChoiceEntry> entries = ChoiceEntries(text);
        int next = NativeHeap.Get<int>(text, "next");
        if (next >= entries.Count)
            return false;
        ChoiceEntry entry = entries[next];
        NativeHeap.Set(text, "next", next + 1);
        entry.Short.TryGetValue(language, out string s);
        entry.Long.TryGetValue(language, out string l);
        *shortText = NativeHeap.Chars(text, "short", s ?? string.Empty);
        *longText = NativeHeap.Chars(text, "long", l ?? string.Empty);
        *id = entry.Id;
        return true;
    }

    internal static char* LanguageText_TextOf(HM_LanguageText* text, int language, int id)
    {
        ChoiceEntry entry = ChoiceEntries(text).Find(e => e.Id == id);
        string found = null;
        entry?.Short.TryGetValue(language, out found);
        return NativeHeap.Chars(text, "textOf", found ?? string.Empty);
    }
}

internal unsafe partial class Module1
{
    /// <summary>The SMTP texts of the user (account, password, host): empty until set.</summary>
    internal static char* UserConfiguration_Smtp(HP_UserConfiguration* user, int field)
    {
        string key = "smtp" + field;
        return NativeHeap.Chars(user, key + "Chars", NativeHeap.Get<string>(user, key) ?? string.Empty);
    }

    /// <summary>The SMTP port (0) and encryption (1) of the user.</summary>
    internal static int UserConfiguration_SmtpNumber(HP_UserConfiguration* user, int field)
    {
        return NativeHeap.Get<int>(user, "smtpNumber" + field);
    }

    internal static H_OtherConfiguration* UserConfiguration_OtherConfiguration(HP_UserConfiguration* user)
    {
        return NativeHeap.Member<H_OtherConfiguration>(user, "otherConfiguration");
    }

    /// <summary>The fabricator prefixes by fabricator type: the customers' "K".</summary>
    internal static SortedDictionary<ushort, string> UserConfiguration_FabricatorPrefixes(HP_UserConfiguration* user)
    {
        SortedDictionary<ushort, string> prefixes = NativeHeap.Get<SortedDictionary<ushort, string>>(user, "fabricatorPrefixes");
        if (prefixes == null)
            NativeHeap.Set(user, "fabricatorPrefixes", prefixes = new SortedDictionary<ushort, string> { { 0, "K" } });
        return prefixes;
    }
}

internal unsafe partial class Module1
{
    /// <summary>The program's folder: the one the running assembly is in.</summary>
    internal static char* Utils_GetProgramDirectory()
    {
        string directory = System.IO.Path.GetDirectoryName(typeof(Module1).Assembly.Location) + System.IO.Path.DirectorySeparatorChar;
        return NativeHeap.Chars(NativeHeap.Single("programDirectory", 1), "text", directory);
    }
}

internal unsafe partial class Module1
{
    /// <summary>The job items selected in the job: the ones the stand-in's job was given.</summary>
    internal static List<IntPtr> EPD_SelectedJobItems(H_Job* job)
    {
        return new List<IntPtr>(NativeHeap.Get<List<IntPtr>>(job, "selectedJobItems") ?? new List<IntPtr>());
    }

    /// <summary>The job number (0), item number (1), description (2) and declaration file name (3) of a job item.</summary>
    internal static char* EPD_JobItemText(H_JobItem* item, int field)
    {
        string key = "epdText" + field;
        return NativeHeap.Chars(item, key + "Chars", NativeHeap.Get<string>(item, key) ?? string.Empty);
    }

    /// <summary>The kernel's declaration values are not here: there is nothing to declare.</summary>
    internal static bool EPD_Collect(H_Job* job, H_JobItem* item)
    {
        return false;
    }

    /// <summary>The declaration's report template of the job: none until set.</summary>
    internal static char* EPD_TemplateTextId(H_Job* job, bool sum)
    {
        string key = sum ? "epdSumTemplate" : "epdTemplate";
        return NativeHeap.Chars(job, key + "Chars", NativeHeap.Get<string>(job, key) ?? string.Empty);
    }
}

internal unsafe partial class Module1
{
    /// <summary>The kernel's drawing of an imported DXF into a scene is not here: the scene stays empty.</summary>
    internal static void DxfInformation_FillScene(H_DxfInformation* dxf, HN_Scene scene)
    {
    }

    /// <summary>The layers of an imported DXF: the ones the stand-in's import was given.</summary>
    internal static List<IntPtr> DxfInformation_Layers(H_DxfInformation* dxf)
    {
        return new List<IntPtr>(NativeHeap.Get<List<IntPtr>>(dxf, "layers") ?? new List<IntPtr>());
    }
}

/// <summary>
/// The machines of the permanent data: the ones stored in this run. The kernel's file formats,
/// articles, drawings and editors are not here.
/// </summary>
internal unsafe partial class Module1
{
    private static readonly List<Kernel.dotnet.Machine.HN_MachineRankingItem> Machines = new List<Kernel.dotnet.Machine.HN_MachineRankingItem>();
    private static readonly Dictionary<bool, List<string>> MachinesInUse = new Dictionary<bool, List<string>>();

    internal static void Machine_Store(Kernel.dotnet.Machine.HN_MachineRankingItem machine)
    {
        lock (Machines)
        {
            Machines.RemoveAll(m => m.MachineId == machine.MachineId);
            Machines.Add(machine);
        }
    }

    /// <summary>Copies of the stored machines.</summary>
    internal static List<Kernel.dotnet.Machine.HN_MachineRankingItem> Machine_All()
    {
        lock (Machines)
            return Machines.ConvertAll(m => m.CopyAs(m.MachineId));
    }

    internal static void Machine_Delete(string machineId)
    {
        lock (Machines)
            Machines.RemoveAll(m => m.MachineId == machineId);
    }

    /// <summary>The ids of the machines in use in the current job (job) or the user configuration.</summary>
    internal static List<string> Machine_InUse(bool job)
    {
        lock (MachinesInUse)
            return MachinesInUse.TryGetValue(job, out List<string> ids) ? new List<string>(ids) : new List<string>();
    }

    internal static void Machine_SetInUse(bool job, List<string> machineIds)
    {
        lock (MachinesInUse)
            MachinesInUse[job] = new List<string>(machineIds);
    }

    /// <summary>The file formats of PMCs (0), saws (1) and labels (2): none here.</summary>
    internal static List<Kernel.dotnet.Machine.HN_MachineFileFormat> Machine_FileFormats(int kind)
    {
        return new List<Kernel.dotnet.Machine.HN_MachineFileFormat>();
    }

    /// <summary>The articles cut to length of the permanent data: none here.</summary>
    internal static List<Kernel.dotnet.Machine.HN_MachineLengthArticle> Machine_LengthArticles()
    {
        return new List<Kernel.dotnet.Machine.HN_MachineLengthArticle>();
    }

    internal static bool Machine_AluCamInstalled()
    {
        return false;
    }

    internal static bool Machine_PmcDrawingsLicensed()
    {
        return true;
    }

    /// <summary>The kernel's drawing of an article on a machine is not here: none.</summary>
    internal static byte[] Machine_ArticleDrawing(string articleId, string machineId, int width, int height)
    {
        return null;
    }

    /// <summary>The kernel's object information editor is not here: nothing changed.</summary>
    internal static bool Machine_EditObjectInfo(string machineId)
    {
        return false;
    }

    /// <summary>The kernel's language text editor is not here: the description stays.</summary>
    internal static string Machine_EditDescription(string machineId, string description)
    {
        return description;
    }

    /// <summary>The kernel's article editor is not here: nothing changed.</summary>
    internal static bool Machine_EditArticle(string articleId)
    {
        return false;
    }
}

/// <summary>
/// The settings pages of the user configuration, kept by name; the DXF layers and the drawings of
/// the title blocks stored in this run. The kernel's editors are not here.
/// </summary>
internal unsafe partial class Module1
{
    internal static object UserConfiguration_GetValue(HP_UserConfiguration* user, string name)
    {
        return NativeHeap.Get<object>(user, "setting." + name);
    }

    internal static void UserConfiguration_SetValue(HP_UserConfiguration* user, string name, object value)
    {
        NativeHeap.Set(user, "setting." + name, value);
    }

    internal static void Dxf_EditArticlePropertiesVisibility()
    {
    }

    /// <summary>The layers are read by the kernel's DXF import, which is not here.</summary>
    internal static void Dxf_ImportLayers(string dxfFile)
    {
    }

    private sealed class TitleBlockDrawing
    {
        public string File;
        public bool IsTitleBlock;
    }

    private static readonly Dictionary<string, TitleBlockDrawing> TitleBlockDrawings = new Dictionary<string, TitleBlockDrawing>();

    /// <summary>The (id, name) of the stored title blocks or frames.</summary>
    internal static List<KeyValuePair<string, string>> TitleBlock_Drawings(bool titleBlocks)
    {
        List<KeyValuePair<string, string>> drawings = new List<KeyValuePair<string, string>>();
        lock (TitleBlockDrawings)
        {
            foreach (KeyValuePair<string, TitleBlockDrawing> drawing in TitleBlockDrawings)
            {
                if (drawing.Value.IsTitleBlock == titleBlocks)
                    drawings.Add(new KeyValuePair<string, string>(drawing.Key, System.IO.Path.GetFileNameWithoutExtension(drawing.Value.File)));
            }
        }
        return drawings;
    }

    internal static bool TitleBlock_Import(string file, string id, bool isTitleBlock)
    {
        if (!System.IO.File.Exists(file))
            return false;
        lock (TitleBlockDrawings)
            TitleBlockDrawings[id] = new TitleBlockDrawing { File = file, IsTitleBlock = isTitleBlock };
        return true;
    }

    internal static bool TitleBlock_Remove(string id, bool isTitleBlock)
    {
        lock (TitleBlockDrawings)
            return TitleBlockDrawings.TryGetValue(id, out TitleBlockDrawing drawing) && drawing.IsTitleBlock == isTitleBlock && TitleBlockDrawings.Remove(id);
    }

    internal static void TitleBlock_SetType(string id, bool isTitleBlock)
    {
        lock (TitleBlockDrawings)
        {
            if (TitleBlockDrawings.TryGetValue(id, out TitleBlockDrawing drawing))
                drawing.IsTitleBlock = isTitleBlock;
        }
    }

    /// <summary>The kernel's drawing editor is not here.</summary>
    internal static void TitleBlock_Edit(string id)
    {
    }
}

internal unsafe partial class Module1
{
    /// <summary>The native string of the dimensions' font name.</summary>
    internal static void* DimensioningConfig_FontName(H_DimensioningConfig* configuration)
    {
        return NativeHeap.Member(configuration, "fontName", 64);
    }
}

/// <summary>
/// The glass export and import: the permanent data holds no glass here, and the kernel's Excel
/// reading and writing is not here.
/// </summary>
internal unsafe partial class Module1
{
    internal static List<Kernel.dotnet.GlassIO.Glass4Export> GlassIO_Glasses()
    {
        return new List<Kernel.dotnet.GlassIO.Glass4Export>();
    }

    /// <summary>A native Excel document (360 bytes, freed by the caller) holding the glasses' ids.</summary>
    internal static H_ExcelIO* GlassIO_CollectForExport(List<string> glassIds, int language)
    {
        H_ExcelIO* excel = (H_ExcelIO*)NativeHeap.Alloc(360);
        NativeHeap.Set(excel, "glassIds", new List<string>(glassIds));
        NativeHeap.Set(excel, "language", language);
        return excel;
    }

    internal static Dictionary<int, Kernel.dotnet.GlassIO.HN_ImportInfo> GlassIO_Import(string filePath)
    {
        if (!System.IO.File.Exists(filePath))
            throw new System.IO.FileNotFoundException(filePath);
        return new Dictionary<int, Kernel.dotnet.GlassIO.HN_ImportInfo>();
    }
}

/// <summary>
/// The customers' piece articles: the permanent data holds no article here; the selections are
/// the ones stored in this run.
/// </summary>
internal unsafe partial class Module1
{
    private static readonly Dictionary<string, List<string>> IpaSelections = new Dictionary<string, List<string>>();

    /// <summary>The piece articles: id to (name, type).</summary>
    internal static Dictionary<string, KeyValuePair<string, string>> IPA_Articles()
    {
        return new Dictionary<string, KeyValuePair<string, string>>();
    }

    internal static List<string> IPA_SelectedArticles(string customerId)
    {
        lock (IpaSelections)
            return IpaSelections.TryGetValue(customerId ?? string.Empty, out List<string> ids) ? new List<string>(ids) : new List<string>();
    }

    internal static void IPA_SetSelectedArticles(string customerId, List<string> articleIds)
    {
        lock (IpaSelections)
            IpaSelections[customerId ?? string.Empty] = new List<string>(articleIds);
    }

    internal static string IPA_ArticleType(string customerId)
    {
        return string.Empty;
    }

    /// <summary>The kernel's pictures of the articles are not here.</summary>
    internal static byte[] IPA_ArticleImage(string articleId, int width, int height)
    {
        return null;
    }
}

/// <summary>
/// The sketches of a job's bars: the length parts the stand-in's job was given, with their texts;
/// the kernel's drawings of profiles and title heads, and its DXF writer, are not here.
/// </summary>
internal unsafe partial class Module1
{
    internal static List<IntPtr> Sketch_LengthParts(H_Job* job)
    {
        return new List<IntPtr>(NativeHeap.Get<List<IntPtr>>(job, "sketchLengthParts") ?? new List<IntPtr>());
    }

    internal static string Sketch_Text(H_LengthPart* part, string field)
    {
        return NativeHeap.Get<string>(part, "sketch." + field) ?? string.Empty;
    }

    internal static void Sketch_DrawProfile(H_LengthPart* part, HN_Scene scene)
    {
    }

    internal static void Sketch_LoadHead(H_LengthPart* part, char* templatePath)
    {
        NativeHeap.Set(part, "sketch.head", new string(templatePath));
    }

    internal static void Sketch_MakeDrawing(H_LengthPart* part)
    {
    }

    internal static void Sketch_MakeDrawingWithHead(H_LengthPart* part, H_Job* job)
    {
    }

    internal static void Sketch_Save(H_LengthPart* part, char* fileName)
    {
    }

    internal static byte[] Sketch_Picture(H_LengthPart* part, int width, int height)
    {
        return null;
    }
}

/// <summary>
/// The ideal order length settings of profile groups: their values kept by name; the profiles of
/// a group are the ones the stand-in's settings were given. The kernel's surcharge computation
/// and its list editor are not here.
/// </summary>
internal unsafe partial class Module1
{
    private static Dictionary<string, object> IdealOrderLength_Values(H_ProfileGroupIdealOrderLength* settings)
    {
        Dictionary<string, object> values = NativeHeap.Get<Dictionary<string, object>>(settings, "idealOrderLength");
        if (values == null)
            NativeHeap.Set(settings, "idealOrderLength", values = new Dictionary<string, object>());
        return values;
    }

    internal static double IdealOrderLength_Get(H_ProfileGroupIdealOrderLength* settings, string field)
    {
        return IdealOrderLength_Values(settings).TryGetValue(field, out object value) && value is double ? (double)value : 0.0;
    }

    internal static void IdealOrderLength_Set(H_ProfileGroupIdealOrderLength* settings, string field, double value)
    {
        IdealOrderLength_Values(settings)[field] = value;
    }

    internal static char* IdealOrderLength_GetText(H_ProfileGroupIdealOrderLength* settings, string field)
    {
        IdealOrderLength_Values(settings).TryGetValue(field, out object value);
        return NativeHeap.Chars(settings, "text." + field, value as string ?? string.Empty);
    }

    internal static void IdealOrderLength_SetText(H_ProfileGroupIdealOrderLength* settings, string field, string value)
    {
        IdealOrderLength_Values(settings)[field] = value ?? string.Empty;
    }

    internal static void IdealOrderLength_Copy(H_ProfileGroupIdealOrderLength* target, H_ProfileGroupIdealOrderLength* source)
    {
        if (target == source)
            return;
        NativeHeap.Set(target, "idealOrderLength", new Dictionary<string, object>(IdealOrderLength_Values(source)));
        NativeHeap.Set(target, "profiles", NativeHeap.Get<List<IntPtr>>(source, "profiles"));
    }

    internal static bool IdealOrderLength_Equals(H_ProfileGroupIdealOrderLength* a, H_ProfileGroupIdealOrderLength* b)
    {
        Dictionary<string, object> x = IdealOrderLength_Values(a);
        Dictionary<string, object> y = IdealOrderLength_Values(b);
        HashSet<string> keys = new HashSet<string>(x.Keys);
        keys.UnionWith(y.Keys);
        foreach (string key in keys)
        {
            x.TryGetValue(key, out object u);
            y.TryGetValue(key, out object v);
            if (!Equals(u ?? 0.0, v ?? 0.0))
                return false;
        }
        return true;
    }

    internal static List<IntPtr> IdealOrderLength_Profiles(H_ProfileGroupIdealOrderLength* settings)
    {
        return new List<IntPtr>(NativeHeap.Get<List<IntPtr>>(settings, "profiles") ?? new List<IntPtr>());
    }

    internal static void IdealOrderLength_UpdateMinorQuantitySurcharge(H_ProfileGroupIdealOrderLength* settings)
    {
    }

    internal static void IdealOrderLength_EditLengthList(H_ProfileGroupIdealOrderLength* settings)
    {
    }

    internal static void LengthPart_ApplyIdealOrderLength(H_LengthPart* part)
    {
    }
}

/// <summary>
/// The sum list: the columns of the order list's table, its rows (the parts the stand-in's job was
/// given: none) and the user's categories stored in this run.
/// </summary>
internal unsafe partial class Module1
{
    private static readonly List<Kernel.dotnet.SumList.HN_SumListCategory> SumListCategories = new List<Kernel.dotnet.SumList.HN_SumListCategory>();

    internal static List<Kernel.dotnet.SumList.HN_SumListAttribute> SumList_Columns()
    {
        return new List<Kernel.dotnet.SumList.HN_SumListAttribute>
        {
            new Kernel.dotnet.SumList.HN_SumListAttribute("OrderListPointer", "OrderListPointer", typeof(string), false, true),
            new Kernel.dotnet.SumList.HN_SumListAttribute("ArticleNumber", "Article", typeof(string), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("Description", "Description", typeof(string), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("ArticleType", "Article type", typeof(long), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("Quantity", "Quantity", typeof(double), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("Unit", "Unit", typeof(string), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("SurfaceFinishColorA", "Colour A", typeof(string), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("SurfaceFinishColorB", "Colour B", typeof(string), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("CalculationVariable", "Calculation variable", typeof(string), false, false),
            new Kernel.dotnet.SumList.HN_SumListAttribute("Availability", "Availability", typeof(string), false, false)
        };
    }

    /// <summary>The order list's rows, by column: the parts of the stand-in's job (none).</summary>
    internal static List<Dictionary<string, object>> SumList_Rows()
    {
        return new List<Dictionary<string, object>>(NativeHeap.Get<List<Dictionary<string, object>>>(Job_GetCurrent(), "sumListRows") ?? new List<Dictionary<string, object>>());
    }

    internal static List<Kernel.dotnet.SumList.HN_SumListCategory> SumList_Categories()
    {
        lock (SumListCategories)
            return SumListCategories.ConvertAll(c => new Kernel.dotnet.SumList.HN_SumListCategory(c));
    }

    /// <summary>Stores the category in place of the one named formerName (or adds it).</summary>
    internal static void SumList_StoreCategory(string formerName, Kernel.dotnet.SumList.HN_SumListCategory category)
    {
        lock (SumListCategories)
        {
            int index = SumListCategories.FindIndex(c => c.Name == (formerName ?? category.Name));
            if (index >= 0)
                SumListCategories[index] = category;
            else
                SumListCategories.Add(category);
        }
    }

    internal static void SumList_DeleteCategory(string name)
    {
        lock (SumListCategories)
            SumListCategories.RemoveAll(c => c.Name == name);
    }

    internal static void SumList_SetCategoryDisplayIndex(string name, int displayIndex)
    {
        lock (SumListCategories)
        {
            Kernel.dotnet.SumList.HN_SumListCategory category = SumListCategories.Find(c => c.Name == name);
            if (category != null)
                category.DisplayIndex = displayIndex;
        }
    }

    /// <summary>The kernel's names of the article types are not here: the number.</summary>
    internal static char* SumList_ArticleTypeName(int articleType)
    {
        return NativeHeap.Chars(NativeHeap.Single("sumListTexts", 1), "articleType", articleType.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>The kernel's names of the calculation variables are not here: the variable.</summary>
    internal static char* SumList_CalculationVariableName(char* variable)
    {
        return NativeHeap.Chars(NativeHeap.Single("sumListTexts", 1), "calculationVariable", new string(variable));
    }
}

/// <summary>The supplier's stock web service is not here: no customer is set up for it.</summary>
internal unsafe partial class Module1
{
    internal static bool SapStock_CustomerValid()
    {
        return false;
    }

    internal static Dictionary<string, List<string>> SapStock_Availabilities(List<string> orderPointers, bool fromSumList)
    {
        return null;
    }
}

/// <summary>
/// The price details: the costs of the stand-in's cost lists (none unless given), the layouts
/// (Excel headers) with their entries and the looks set on them. The kernel's computation of a
/// job item's costs is not here: every value is 0.
/// </summary>
internal unsafe partial class Module1
{
    internal static List<IntPtr> CostList_Costs(H_CostList* list)
    {
        return new List<IntPtr>(NativeHeap.Items(list));
    }

    internal static List<IntPtr> Cost_Children(H_Cost* cost)
    {
        return new List<IntPtr>(NativeHeap.Items(cost));
    }

    internal static char* Cost_Name(H_Cost* cost)
    {
        return NativeHeap.Chars(cost, "nameChars", NativeHeap.Get<string>(cost, "name") ?? string.Empty);
    }

    internal static List<IntPtr> ExcelHeaderList_Headers(H_ExcelHeaderList* list)
    {
        return new List<IntPtr>(NativeHeap.Items(list));
    }

    internal static void ExcelHeaderList_Add(H_ExcelHeaderList* list, H_ExcelHeader* header)
    {
        NativeHeap.Items(list).Add((IntPtr)header);
    }

    internal static void ExcelHeaderList_Remove(H_ExcelHeaderList* list, H_ExcelHeader* header)
    {
        NativeHeap.Items(list).Remove((IntPtr)header);
    }

    /// <summary>A new layout with the title, a label entry (type 2) and a sum entry (type 3).</summary>
    internal static void ExcelHeader_Construct(H_ExcelHeader* header, char* title)
    {
        StdString_Assign(fph(header), title);
        void* entries = fpg(header);
        foreach (int type in new[] { 2, 3 })
        {
            H_ExcelHeaderEntry* entry = (H_ExcelHeaderEntry*)NativeHeap.Alloc(104);
            NativeHeap.Set(entry, "type", type);
            ExcelHeader_AddEntry(entries, entry);
        }
    }

    /// <summary>Adds a cost entry before the sum entry (the last one, once there).</summary>
    internal static void ExcelHeader_AddEntry(void* entries, H_ExcelHeaderEntry* entry)
    {
        List<IntPtr> items = NativeHeap.Items(entries);
        int last = items.Count - 1;
        if (last >= 0 && NativeHeap.Get<int>((void*)items[last], "type") == 3 && NativeHeap.Get<int>(entry, "type") != 3)
            items.Insert(last, (IntPtr)entry);
        else
            items.Add((IntPtr)entry);
    }

    internal static List<IntPtr> ExcelHeader_Entries(void* entries)
    {
        return new List<IntPtr>(NativeHeap.Items(entries));
    }

    internal static void ExcelCellStyle_SetFormat(H_ExcelCellStyle* style, ExcelCellFormat format)
    {
        NativeHeap.Set(style, "format", format);
    }

    internal static void ExcelHeaderEntry_SetStyles(H_ExcelHeaderEntry* entry, H_ExcelCellStyle* text, H_ExcelCellStyle* number, H_ExcelCellStyle* sum)
    {
        NativeHeap.Set(entry, "format0", text == null ? null : NativeHeap.Get<ExcelCellFormat>(text, "format"));
        NativeHeap.Set(entry, "format1", number == null ? null : NativeHeap.Get<ExcelCellFormat>(number, "format"));
        NativeHeap.Set(entry, "format2", sum == null ? null : NativeHeap.Get<ExcelCellFormat>(sum, "format"));
    }

    /// <summary>The entry's text (0), number (1) or sum (2) look, or null when none was set.</summary>
    internal static ExcelCellFormat ExcelHeaderEntry_Format(H_ExcelHeaderEntry* entry, int kind)
    {
        return NativeHeap.Get<ExcelCellFormat>(entry, "format" + kind);
    }

    /// <summary>The job items' names, one row each: the ones the stand-in's job was given.</summary>
    internal static List<string> ExcelDocument_Items(H_Job* job)
    {
        return new List<string>(NativeHeap.Get<List<string>>(job, "priceDetailsItems") ?? new List<string>());
    }

    internal static double ExcelDocument_Value(H_Job* job, H_CostList* costs, int item, H_ExcelHeaderEntry* entry)
    {
        return 0.0;
    }
}
