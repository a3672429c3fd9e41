// Native-kernel stand-in (not the project's code): what the application object keeps for the main
// window's Extras and Modules commands: the order numbers' general options, the statics settings
// with one entry per country whose wind and snow rules the program knows (022's countries), and
// the statics model of a construction. Each is one block per owner, kept for the run. The ASCII
// export writes the stored objects of a kind as the kernel holds them: code and description. The
// print setup keeps the margins and options the printer setup writes, by name. The calculation
// variables and discounts are those the program creates; the kernel's own (system) ones are none.
using System;
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    /// <summary>The general options of the order numbers that the application keeps.</summary>
    internal static HP_OrderNumberConfig* OrderNumberConfig_Get(HP_VelranexPtObject* application) => NativeHeap.Member<HP_OrderNumberConfig>(application, "OrderNumberConfig");

    /// <summary>The statics settings of the application; their list holds one entry per country.</summary>
    internal static H_StaticsGlobalConfig* StaticsGlobalConfig_Get(HP_VelranexPtObject* application)
    {
        H_StaticsGlobalConfig* config = NativeHeap.Member<H_StaticsGlobalConfig>(application, "StaticsGlobalConfig");
        List<IntPtr> countries = NativeHeap.Items(pgf(config));
        if (countries.Count == 0)
        {
            foreach (WindLoad.WindLoadCountry country in Enum.GetValues(typeof(WindLoad.WindLoadCountry)))
            {
                H_StaticsConfigItem* item = NativeHeap.New<H_StaticsConfigItem>();
                NativeHeap.Set(item, "ID", (int)country);
                NativeHeap.Set(item, "Name", country.ToString());
                countries.Add((IntPtr)item);
            }
        }
        return config;
    }

    /// <summary>The countries of the statics settings.</summary>
    internal static List<IntPtr> StaticsConfigList_Items(H_StaticsConfigList* list) => NativeHeap.Items(list);

    internal static int StaticsConfigItem_Id(H_StaticsConfigItem* item) => NativeHeap.Get<int>(item, "ID");

    internal static string StaticsConfigItem_Name(H_StaticsConfigItem* item) => NativeHeap.Get<string>(item, "Name");

    /// <summary>The statics model of a construction: the same one each time it is asked for.</summary>
    internal static H_StaticConstruction* VelranexObject_StaticConstruction(HP_VelranexPtObject* anObject) => NativeHeap.Member<H_StaticConstruction>(anObject, "StaticConstruction");

    /// <summary>Writes the stored objects of the type to the file, one line each: code, tab, description.</summary>
    internal static void PermanentData_ExportAscii(int type, string fileName)
    {
        List<string> lines = new List<string>();
        foreach (string code in PermanentData_Codes(type))
        {
            lines.Add(code + "\t" + NativeHeap.Get<string>(VelranexObject_Open(type, code), "description"));
        }
        System.IO.File.WriteAllLines(fileName, lines);
    }

    /// <summary>A value of the application's print setup (margins in HIMETRIC, options 0 or 1); null until set.</summary>
    internal static double? PrintSetup_Get(HP_VelranexPtObject* application, string name) => NativeHeap.Get<double?>(application, "PrintSetup." + name);

    internal static void PrintSetup_Set(HP_VelranexPtObject* application, string name, double value) => NativeHeap.Set<double?>(application, "PrintSetup." + name, value);

    /// <summary>The calculation variables (or discounts) of the permanent data, code and description: the user's or the system's.</summary>
    internal static List<string[]> CalcVariable_List(bool discounts, bool system)
    {
        List<string[]> variables = NativeHeap.Get<List<string[]>>(NativeHeap.Single("CalcVariables", 8), (system ? "system " : "user ") + (discounts ? "discounts" : "variables"));
        return variables ?? new List<string[]>();
    }

    /// <summary>A new calculation variable (or discount) of the user.</summary>
    internal static void CalcVariable_Create(bool discounts, string code, string description)
    {
        List<string[]> variables = CalcVariable_List(discounts, false);
        variables.Add(new[] { code, description });
        NativeHeap.Set(NativeHeap.Single("CalcVariables", 8), "user " + (discounts ? "discounts" : "variables"), variables);
    }

    /// <summary>The job's items and the results of its calculation: the same blocks each time they are asked for.</summary>
    internal static H_JobItemList* H_Job_JobItems(H_Job* job) => NativeHeap.Member<H_JobItemList>(job, "JobItems");

    /// <summary>The job item joins the job's item list at the index (at its end where the list is shorter).</summary>
    internal static void JobItems_Insert(H_JobItemList* jobItems, int index, HP_VelranexPtObject* jobItem)
    {
        List<IntPtr> items = NativeHeap.Items(jobItems);
        items.Insert(Math.Min(index, items.Count), (IntPtr)jobItem);
    }

    /// <summary>The codes of the job items of the list that are still held (not deleted).</summary>
    internal static string[] JobItems_Codes(H_JobItemList* jobItems)
    {
        lock (s_Objects)
        {
            return NativeHeap.Items(jobItems).FindAll(item => s_Objects.TryGetValue((int)VELRANEX_pt_type.E_PT_JOBITEM + "/" + NativeHeap.Get<string>((void*)item, "code"), out IntPtr held) && held == item).ConvertAll(item => NativeHeap.Get<string>((void*)item, "code")).ToArray();
        }
    }

    internal static H_JobResultHandler* H_Job_Results(H_Job* job) => NativeHeap.Member<H_JobResultHandler>(job, "Results");
}
