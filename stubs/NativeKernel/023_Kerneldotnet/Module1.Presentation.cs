// Native-kernel stand-in (not the project's code): the brand, the user's default reports, the
// permanent data's report templates, error lists, machining actions and their variables that the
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
    internal static int Utils_GetBrandColor()
    {
        return 0;
    }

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
}
