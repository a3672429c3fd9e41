// Native-kernel stand-in (not the project's code): the data being integrated into the permanent
// data (the data integrator of 004): no other data set is loaded here, so no record is offered; a
// record asked for is one zeroed block per kind, code and side. The glass tables keep their
// composition's summary per code.
using System;

internal static unsafe partial class Module1
{
    /// <summary>The codes of the records of the kind that both the current and the integrated data hold.</summary>
    internal static string[] IntegratedData_Codes(string kind) => new string[0];

    /// <summary>The record of the kind and code in the current data, or in the data being integrated.</summary>
    internal static IntPtr IntegratedData_Record(string kind, string code, bool integrated)
    {
        return (IntPtr)NativeHeap.Single("IntegratedData " + kind + " " + code + (integrated ? " integrated" : " current"), 256);
    }
}

internal static unsafe partial class Module1
{
    /// <summary>The composition of the glass table as its summary text.</summary>
    internal static string GlassTable_Summary(string code) => NativeHeap.Get<string>(NativeHeap.Single("GlassTables", 8), code) ?? "";

    /// <summary>Stores the glass table (a new one under the empty code).</summary>
    internal static void GlassTable_Store(string code, string summary) => NativeHeap.Set(NativeHeap.Single("GlassTables", 8), code ?? "", summary ?? "");
}

internal static unsafe partial class Module1
{
    /// <summary>The names of the edge types (or the infill types) of the framework.</summary>
    internal static string[] Framework_TypeNames(H_Framework* framework, bool infillTypes) => new string[0];

    /// <summary>A value of a segment of a balustrade, as text.</summary>
    internal static string BalustradeSegment_Value(H_BalustradeSegment* segment, string name) => NativeHeap.Get<string>(segment, name);

    internal static void BalustradeSegment_SetValue(H_BalustradeSegment* segment, string name, string value) => NativeHeap.Set(segment, name, value);
}

internal static unsafe partial class Module1
{
    internal static H_DxfConfig* DxfConfig_New() => NativeHeap.New<H_DxfConfig>();

    /// <summary>The text codings of a DXF file and the versions of a DWG file.</summary>
    internal static string[] DxfConfig_TextModes() => new string[0];

    internal static string[] DxfConfig_DwgVersions() => new string[0];

    /// <summary>The drawings of the job's items: item number and drawing name.</summary>
    internal static string[][] JobItems_Drawings(H_JobItemList* jobItems) => new string[0][];

    /// <summary>Writing a drawing to a printer or a file: the CAD output module is not here, so nothing is written.</summary>
    internal static bool JobItems_OutputDrawing(H_JobItemList* jobItems, int drawing, string output, string target, string option) => false;
}

internal static unsafe partial class Module1
{
    /// <summary>The cost lines of a calculation table: parent code, code, text, as the table holds them.</summary>
    internal static string[][] CostList_Lines(H_CostList* calcTable) => NativeHeap.Get<string[][]>(calcTable, "Lines") ?? new string[0][];

    /// <summary>The discounts of a calculation table: code, text.</summary>
    internal static string[][] CostList_Discounts(H_CostList* calcTable) => new string[0][];

    internal static H_ExcelHeader* ExcelHeader_New() => NativeHeap.New<H_ExcelHeader>();

    internal static void ExcelHeaderList_Insert(H_ExcelHeaderList* list, int index, H_ExcelHeader* header) => NativeHeap.Items(list).Insert(index, (IntPtr)header);

    /// <summary>Moves the header at from to the place to.</summary>
    internal static void kre(H_Parray* list, int from, int to)
    {
        System.Collections.Generic.List<IntPtr> items = NativeHeap.Items(list);
        IntPtr header = items[from];
        items.RemoveAt(from);
        items.Insert(to, header);
    }

    internal static string ExcelHeader_Text(H_ExcelHeader* header, string name) => NativeHeap.Get<string>(header, name) ?? "";

    internal static void ExcelHeader_SetText(H_ExcelHeader* header, string name, string text) => NativeHeap.Set(header, name, text);

    /// <summary>The entries the header exports: code, text.</summary>
    internal static System.Collections.Generic.List<string[]> ExcelHeader_Entries(H_ExcelHeader* header) => NativeHeap.Get<System.Collections.Generic.List<string[]>>(header, "Entries") ?? new System.Collections.Generic.List<string[]>();

    internal static void ExcelHeader_SetEntries(H_ExcelHeader* header, System.Collections.Generic.List<string[]> entries) => NativeHeap.Set(header, "Entries", entries);
}

internal static unsafe partial class Module1
{
    /// <summary>What the code dialog shows: the kernel's parameter decides.</summary>
    internal static E_INPUT_DATA_CODE_UI_TYPE GetInputDataCodeUiType(H_WinFormInputDataCode* parameter) => NativeHeap.Get<E_INPUT_DATA_CODE_UI_TYPE>(parameter, "UiType");

    internal static string InputDataCode_Text(H_WinFormInputDataCode* parameter, string name) => NativeHeap.Get<string>(parameter, name) ?? "";

    internal static void InputDataCode_SetText(H_WinFormInputDataCode* parameter, string name, string value) => NativeHeap.Set(parameter, name, value);
}

internal static unsafe partial class Module1
{
    /// <summary>The codes of the objects a new object may be completed from (piece articles or their templates).</summary>
    internal static string[] InputDataCode_CompletionCodes(H_WinFormInputDataCode* parameter, bool templates) => new string[0];
}

internal static unsafe partial class Module1
{
    /// <summary>
    /// Changes (or, duplicating, copies) the permanent data of the file's codes to their new codes
    /// (the old and the new code on each line), with the links the groups hold to it; each code
    /// that could not be changed comes back with its error.
    /// </summary>
    internal static System.Collections.Generic.List<string[]> PermanentData_ChangeIdsFromFile(string fileName, bool duplicate)
    {
        System.Collections.Generic.List<string[]> errors = new System.Collections.Generic.List<string[]>();
        foreach (string line in System.IO.File.ReadAllLines(fileName))
        {
            string[] codes = line.Split(new[] { ';', '\t', ',' });
            string code = codes[0].Trim(), newCode = codes.Length > 1 ? codes[1].Trim() : "";
            if (code.Length == 0)
            {
                continue;
            }
            lock (s_Objects)
            {
                System.Collections.Generic.List<string> keys = s_Stored.FindAll(key => key.Substring(key.IndexOf('/') + 1) == code);
                if (keys.Count == 0)
                {
                    errors.Add(new[] { code, "__Input does not exist" });
                }
                else if (newCode.Length == 0)
                {
                    errors.Add(new[] { code, "__Invalid code" });
                }
                else
                {
                    foreach (string key in keys)
                    {
                        ChangeId(key.Substring(0, key.IndexOf('/')), code, newCode, duplicate);
                    }
                }
            }
        }
        return errors;
    }

    /// <summary>The object of the type and code under its new code (a copy, duplicating), and the groups' links to it.</summary>
    private static void ChangeId(string type, string code, string newCode, bool duplicate)
    {
        IntPtr anObject = s_Objects[type + "/" + code];
        if (duplicate)
        {
            IntPtr copy = (IntPtr)NativeHeap.New<HP_VelranexPtObject>();
            NativeHeap.Copy((void*)copy, (void*)anObject, sizeof(HP_VelranexPtObject));
            anObject = copy;
            s_Stored.Add(type + "/" + newCode);
        }
        else
        {
            s_Objects.Remove(type + "/" + code);
            s_Stored[s_Stored.IndexOf(type + "/" + code)] = type + "/" + newCode;
        }
        s_Objects[type + "/" + newCode] = anObject;
        NativeHeap.Set((void*)anObject, "code", newCode);
        foreach (string group in s_Stored.FindAll(key => key.StartsWith((int)VELRANEX_pt_type.E_PT_GROUP + "/")))
        {
            System.Collections.Generic.List<HN_Group.Link> links = NativeHeap.Get<System.Collections.Generic.List<HN_Group.Link>>((void*)s_Objects[group], "links");
            int index = links == null ? -1 : links.FindIndex(l => l.Code == code && ((int)l.Type).ToString() == type);
            if (index >= 0)
            {
                HN_Group.Link link = links[index], changed = new HN_Group.Link { Code = newCode, Type = link.Type, Place = link.Place, PlaceCode = link.PlaceCode, PlaceType = link.PlaceType };
                if (duplicate)
                {
                    links.Insert(index + 1, changed);
                }
                else
                {
                    links[index] = changed;
                }
            }
        }
    }
}

internal static unsafe partial class Module1
{
    /// <summary>The folder of the automatic saves of jobs, in the user's application data.</summary>
    internal static string AutoSave_Folder() => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Velranex", "AutoSave");

    /// <summary>
    /// The maximum size of the auto-save folder in Mo, a setting of the general options; the
    /// stand-in's general options hold the order numbers only, so the kernel's default stands.
    /// </summary>
    internal static long AutoSave_MaxSize() => 100;

    /// <summary>Loading a saved job: the stand-in holds no jobs, so nothing is loaded.</summary>
    internal static void AutoSave_Load(string saveFolder)
    {
    }
}

internal static unsafe partial class Module1
{
    internal static string PieceArticle_Code(HP_PieceArticleRoot* pieceArticle) => NativeHeap.Get<string>(pieceArticle, "Code") ?? "";

    /// <summary>Takes the DXF file as the view of the piece article.</summary>
    internal static void PieceArticle_ImportDxfView(HP_PieceArticleRoot* pieceArticle, int view, string fileName)
    {
        if (pieceArticle->pmkVelranexPiecePathData == null)
        {
            pieceArticle->pmkVelranexPiecePathData = NativeHeap.New<H_VelranexPiecePathData>();
        }
        NativeHeap.Set(pieceArticle->pmkVelranexPiecePathData, "View" + view, fileName);
    }
}

internal static unsafe partial class Module1
{
    /// <summary>A price value of a job, phase or job item (its quantity, unit, total and final prices, discount).</summary>
    internal static double Pricing_Value(HP_VelranexPtObject* velranex, string name) => velranex == null ? 0 : NativeHeap.Get<double>(velranex, "Pricing." + name);
}
