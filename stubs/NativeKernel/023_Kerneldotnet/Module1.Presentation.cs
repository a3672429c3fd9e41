// Native-kernel stand-in (not the project's code): the trims viewer's scenes and edge types,
// the brand, the user's default reports, the
// permanent data's report templates (their texts, WYSIWYG data, descriptions and history), error lists, machining actions and their variables that the
// shared dialogs (038) and the report generator (041) read and edit. Values are kept per native
// object as the managed side sets them; the permanent data holds what the program stored in this
// run; the kernel's own editors are not here and change nothing.
using System;
using System.Collections.Generic;
using Kernel.dotnet;

internal unsafe partial class Module1
{
    /// <summary>The entries of a native error list.</summary>
    internal static List<Error> Error_Entries(H_Error* list)
    {
        List<Error> entries = NativeHeap.Get<List<Error>>(list, "entries");
        if (entries == null)
        {
            NativeHeap.Set(list, "entries", entries = new List<Error>());
        }
        return entries;
    }

    /// <summary>Gives the node in the slot of an expression its type; an empty slot gets a node.</summary>
    internal static void DoubleVariableExpression_SetNodeType(long* slot, int type)
    {
        if (*slot == 0)
        {
            *slot = (long)NativeHeap.Alloc(8);
        }
        NativeHeap.Set((void*)*slot, "type", type);
    }

    internal static void DoubleVariableExpression_EditNode(long* slot)
    {
    }

    internal static H_ActionExpression* ActionExpression_New()
    {
        return NativeHeap.New<H_ActionExpression>();
    }

    internal static int ActionExpression_GetInt(H_ActionExpression* action, int field)
    {
        return NativeHeap.Get<int>(action, "int" + field);
    }

    internal static void ActionExpression_SetInt(H_ActionExpression* action, int field, int value)
    {
        NativeHeap.Set(action, "int" + field, value);
    }

    internal static char* ActionExpression_GetComment(H_ActionExpression* action)
    {
        return NativeHeap.Chars(action, "comment", NativeHeap.Get<string>(action, "comment") ?? string.Empty);
    }

    internal static void ActionExpression_SetComment(H_ActionExpression* action, char* text)
    {
        NativeHeap.Set(action, "comment", new string(text));
    }

    /// <summary>Rewinds the action's variable cursor.</summary>
    internal static void ActionExpression_Reset(H_ActionExpression* action)
    {
        NativeHeap.Set(action, "cursor", 0);
    }

    /// <summary>The variable at the cursor, which moves on; null after the last.</summary>
    internal static H_VariableAction* ActionExpression_NextItem(H_ActionExpression* action)
    {
        List<System.IntPtr> variables = NativeHeap.Items(action);
        int cursor = NativeHeap.Get<int>(action, "cursor");
        if (cursor >= variables.Count)
        {
            return null;
        }
        NativeHeap.Set(action, "cursor", cursor + 1);
        return (H_VariableAction*)variables[cursor];
    }

    internal static H_VariableAction* ActionExpression_AddVariable(H_ActionExpression* action)
    {
        H_VariableAction* variable = VariableAction_New();
        NativeHeap.Items(action).Add((System.IntPtr)variable);
        return variable;
    }

    internal static void ActionExpression_SuppressVariable(H_ActionExpression* action, H_VariableAction* variable)
    {
        NativeHeap.Items(action).Remove((System.IntPtr)variable);
    }

    internal static void ActionExpression_Edit(H_ActionExpression* action, int field)
    {
    }

    internal static H_VariableAction* VariableAction_New()
    {
        return NativeHeap.New<H_VariableAction>();
    }

    internal static int VariableAction_GetType(H_VariableAction* variable)
    {
        return NativeHeap.Get<int>(variable, "type");
    }

    internal static void VariableAction_SetType(H_VariableAction* variable, int type)
    {
        NativeHeap.Set(variable, "type", type);
    }

    internal static char* VariableAction_GetTypeString(H_VariableAction* variable)
    {
        return NativeHeap.Chars(variable, "typeString", NativeHeap.Get<string>(variable, "typeString") ?? string.Empty);
    }

    internal static void VariableAction_SetTypeString(H_VariableAction* variable, char* text)
    {
        NativeHeap.Set(variable, "typeString", new string(text));
    }

    /// <summary>The expression of a variable, one per variable whatever its type.</summary>
    internal static H_DoubleVariableExpression* VariableAction_DoubleExpression(H_VariableAction* variable)
    {
        return (H_DoubleVariableExpression*)NativeHeap.Member(variable, "expression", 64);
    }

    /// <summary>The brand the program is sold under.</summary>
    internal static char* Utils_GetBrand()
    {
        return NativeHeap.Chars(NativeHeap.Single("Brand", 1), "name", "VELRANEX");
    }

    /// <summary>The brand's icon: a blank placeholder.</summary>
    internal static IntPtr Utils_GetBrandIcon()
    {
        using (System.Drawing.Bitmap blank = new System.Drawing.Bitmap(16, 16))
        {
            return blank.GetHicon();
        }
    }

    internal static char* UserConfiguration_GetDefaultReport(HP_UserConfiguration* configuration, char* report)
    {
        string key = "report." + new string(report);
        return NativeHeap.Chars(configuration, key, NativeHeap.Get<string>(configuration, key) ?? string.Empty);
    }

    internal static void UserConfiguration_SetDefaultReport(HP_UserConfiguration* configuration, char* report, char* code)
    {
        NativeHeap.Set(configuration, "report." + new string(report), new string(code));
    }

    /// <summary>The objects of the permanent data stored in this run, per kind: id, description and object.</summary>
    private static readonly Dictionary<ePermanentData, List<Tuple<string, string, IntPtr>>> PermanentData = new Dictionary<ePermanentData, List<Tuple<string, string, IntPtr>>>();

    private static List<Tuple<string, string, IntPtr>> permanentData(ePermanentData type)
    {
        lock (PermanentData)
        {
            if (!PermanentData.TryGetValue(type, out List<Tuple<string, string, IntPtr>> objects))
            {
                PermanentData[type] = objects = new List<Tuple<string, string, IntPtr>>();
            }
            return objects;
        }
    }

    internal static int PermanentData_Count(ePermanentData type)
    {
        return permanentData(type).Count;
    }

    internal static char* PermanentData_Id(ePermanentData type, int index)
    {
        Tuple<string, string, IntPtr> o = permanentData(type)[index];
        return NativeHeap.Chars((void*)o.Item3, "id", o.Item1);
    }

    internal static char* PermanentData_Description(ePermanentData type, int index)
    {
        Tuple<string, string, IntPtr> o = permanentData(type)[index];
        return NativeHeap.Chars((void*)o.Item3, "description", o.Item2);
    }

    /// <summary>Stores an object under its id, replacing the one of the same kind and id.</summary>
    internal static void PermanentData_Store(ePermanentData type, char* id, char* description, void* obj)
    {
        string text = new string(id);
        List<Tuple<string, string, IntPtr>> objects = permanentData(type);
        objects.RemoveAll(o => o.Item1 == text);
        objects.Add(new Tuple<string, string, IntPtr>(text, new string(description), (IntPtr)obj));
    }

    /// <summary>The report template (or analysis) stored under the id, or null.</summary>
    internal static HP_FormLanguageText* FormLanguageText_Get(char* id)
    {
        string text = new string(id);
        foreach (ePermanentData type in new[] { ePermanentData.REPORTFORM, ePermanentData.Analysis })
        {
            Tuple<string, string, IntPtr> o = permanentData(type).Find(e => e.Item1 == text);
            if (o != null)
            {
                return (HP_FormLanguageText*)o.Item3;
            }
        }
        return null;
    }

    internal static bool FormLanguageText_IsWYSIWYG(HP_FormLanguageText* text)
    {
        return NativeHeap.Get<bool>(text, "wysiwyg");
    }

    /// <summary>The permanent data keeps its objects: releasing a wrapper frees nothing.</summary>
    internal static void FormLanguageText_Release(HP_FormLanguageText* text)
    {
    }

    internal static char* UserConfiguration_GetShortname(HP_UserConfiguration* configuration)
    {
        return NativeHeap.Chars(configuration, "shortname", NativeHeap.Get<string>(configuration, "shortname") ?? string.Empty);
    }

    /// <summary>The report parameters the user saved, by starting location.</summary>
    internal static Dictionary<string, byte[]> UserConfiguration_LocationParameters(HP_UserConfiguration* configuration)
    {
        Dictionary<string, byte[]> parameters = NativeHeap.Get<Dictionary<string, byte[]>>(configuration, "locationParameters");
        if (parameters == null)
        {
            NativeHeap.Set(configuration, "locationParameters", parameters = new Dictionary<string, byte[]>());
        }
        return parameters;
    }

    /// <summary>The edge type of the permanent data with the code: none is stored here.</summary>
    internal static HP_EdgeType* EdgeType_Open(char* code)
    {
        return null;
    }

    internal static void EdgeType_Release(HP_EdgeType* edgeType)
    {
    }

    /// <summary>Writes the chosen trims into the variable expressions: the scene holds none here.</summary>
    internal static void TrimsScene_SaveIntoList(NativeLayouts.NativeBlock16B* scene, H_VariableExpressionList* list)
    {
    }

    /// <summary>Number of trims groups selected in the scene.</summary>
    internal static int TrimsScene_SelectedCount(NativeLayouts.NativeBlock16B* scene)
    {
        return scene == null ? 0 : NativeHeap.Items(scene).Count;
    }

    internal static HGM_TrimsGroup* TrimsScene_Selected(NativeLayouts.NativeBlock16B* scene, int index)
    {
        return (HGM_TrimsGroup*)NativeHeap.Items(scene)[index];
    }

    internal static Kernel.dotnet.Trims.eTrimsEdgeSide TrimsGroup_Side(HGM_TrimsGroup* group)
    {
        return NativeHeap.Get<Kernel.dotnet.Trims.eTrimsEdgeSide>(group, "side");
    }

    internal static void* TrimsPreview_New()
    {
        return NativeHeap.Alloc(16);
    }

    /// <summary>Shows the length article with the id in the preview; the permanent data holds none here.</summary>
    internal static bool TrimsPreview_Insert(void* preview, char* id)
    {
        return false;
    }

    internal static HP_WYSIWYGData* WYSIWYGData_New()
    {
        return NativeHeap.New<HP_WYSIWYGData>();
    }

    /// <summary>The data in a slot: 0 global data, 1 report data, 2 text, 3 compiled code.</summary>
    internal static byte[] WYSIWYGData_Get(HP_WYSIWYGData* data, int slot)
    {
        return NativeHeap.Get<byte[]>(data, "slot" + slot);
    }

    internal static void WYSIWYGData_Set(HP_WYSIWYGData* data, int slot, byte[] value)
    {
        NativeHeap.Set(data, "slot" + slot, value);
    }

    internal static char* WYSIWYGData_GetStartingLocation(HP_WYSIWYGData* data)
    {
        return NativeHeap.Chars(data, "location", NativeHeap.Get<string>(data, "location") ?? string.Empty);
    }

    internal static void WYSIWYGData_SetStartingLocation(HP_WYSIWYGData* data, char* name)
    {
        NativeHeap.Set(data, "location", new string(name));
    }

    internal static void WYSIWYGData_Copy(HP_WYSIWYGData* target, HP_WYSIWYGData* source)
    {
        for (int slot = 0; slot < 4; slot++)
            WYSIWYGData_Set(target, slot, WYSIWYGData_Get(source, slot));
        NativeHeap.Set(target, "location", NativeHeap.Get<string>(source, "location"));
    }

    internal static void WYSIWYGData_Release(HP_WYSIWYGData* data)
    {
        NativeHeap.Free(data);
    }

    /// <summary>The text of a template in its languages.</summary>
    internal static HM_LanguageText* FormLanguageText_LanguageText(HP_FormLanguageText* text)
    {
        return NativeHeap.Member<HM_LanguageText>(text, "languageText");
    }

    internal static HP_WYSIWYGData* LanguageText_WYSIWYGData(HM_LanguageText* text)
    {
        return NativeHeap.Member<HP_WYSIWYGData>(text, "wysiwyg");
    }

    internal static char* FormLanguageText_GetDescription(HP_FormLanguageText* text)
    {
        return NativeHeap.Chars(text, "description", NativeHeap.Get<string>(text, "description") ?? string.Empty);
    }

    internal static void FormLanguageText_SetDescription(HP_FormLanguageText* text, char* description)
    {
        NativeHeap.Set(text, "description", new string(description));
    }

    /// <summary>The kernel's dialog of the descriptions is not here: cancelled.</summary>
    internal static char* FormLanguageText_EditDescriptions(HP_FormLanguageText* text)
    {
        return null;
    }

    /// <summary>The kernel's dialog of the history is not here: nothing changed.</summary>
    internal static bool FormLanguageText_EditHistory(HP_FormLanguageText* text)
    {
        return false;
    }

    private static List<Tuple<long, string>> history(HP_FormLanguageText* text)
    {
        List<Tuple<long, string>> changes = NativeHeap.Get<List<Tuple<long, string>>>(text, "history");
        if (changes == null)
        {
            NativeHeap.Set(text, "history", changes = new List<Tuple<long, string>>());
        }
        return changes;
    }

    /// <summary>A new copy of the template's history, one change block per change.</summary>
    internal static HP_Basis* FormLanguageText_History(HP_FormLanguageText* text)
    {
        HP_Basis* basis = NativeHeap.New<HP_Basis>();
        foreach (Tuple<long, string> change in history(text))
        {
            HP_Change* block = NativeHeap.New<HP_Change>();
            NativeHeap.Set(block, "date", change.Item1);
            NativeHeap.Set(block, "description", change.Item2);
            NativeHeap.Items(basis).Add((IntPtr)block);
        }
        return basis;
    }

    internal static int Basis_ChangeCount(HP_Basis* basis)
    {
        return NativeHeap.Items(basis).Count;
    }

    internal static HP_Change* Basis_Change(HP_Basis* basis, int index)
    {
        return (HP_Change*)NativeHeap.Items(basis)[index];
    }

    internal static long Change_Date(HP_Change* change)
    {
        return NativeHeap.Get<long>(change, "date");
    }

    internal static char* Change_Description(HP_Change* change)
    {
        return NativeHeap.Chars(change, "text", NativeHeap.Get<string>(change, "description") ?? string.Empty);
    }

    /// <summary>Stores the template: its history gets a change with the text, when one is given.</summary>
    internal static bool FormLanguageText_Store(HP_FormLanguageText* text, char* change)
    {
        if (change != null)
            history(text).Add(new Tuple<long, string>(DateTime.Now.ToBinary(), new string(change)));
        return true;
    }

    /// <summary>The brand's colour: a plain blue placeholder.</summary>
    internal static int Utils_GetBrandColor()
    {
        return System.Drawing.Color.SteelBlue.ToArgb();
    }

    internal static HP_UserConfiguration* UserConfiguration_GetDefault()
    {
        return NativeHeap.Single<HP_UserConfiguration>("DefaultUser");
    }

    /// <summary>The configuration of a user of the permanent data: none is stored here.</summary>
    internal static HP_UserConfiguration* UserConfiguration_GetByID(H_DbId* id)
    {
        return null;
    }

    internal static char* UserConfiguration_SupervisorCode()
    {
        return NativeHeap.Chars(NativeHeap.Single("Supervisor", 1), "code", string.Empty);
    }

    internal static char* UserConfiguration_Code(HP_UserConfiguration* configuration)
    {
        return NativeHeap.Chars(configuration, "code", NativeHeap.Get<string>(configuration, "codeText") ?? string.Empty);
    }

    /// <summary>Special rights are the kernel's to give; none here.</summary>
    internal static bool UserConfiguration_HasSpecialRights(HP_UserConfiguration* configuration)
    {
        return false;
    }

    /// <summary>The configurations are the kernel's: releasing a wrapper frees nothing.</summary>
    internal static void UserConfiguration_Release(HP_UserConfiguration* configuration)
    {
    }

    internal static void Error_Release(H_Error* list)
    {
        NativeHeap.Free(list);
    }
}
