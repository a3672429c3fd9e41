// Native-kernel stand-in (not the project's code): operator new/delete, the C++ runtime state and
// the kernel's pointer lists, as Kernel.dotnet's Module1 glue and wrappers use them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static delegate*<void>* djs;

    internal static delegate*<void>* djw;

    internal static ulong djt;

    private static object storedValue;

    internal static void* @new(ulong size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }

    internal static void delete(void* p)
    {
        NativeHeap.Free(p);
    }

    /// <summary>Keeps the object that guards the module's exit list (StoreValue).</summary>
    internal static void fjr(object value)
    {
        storedValue = value;
    }

    internal static object fjs()
    {
        return storedValue;
    }

    internal static void fjt()
    {
        storedValue = null;
    }

    /// <summary>Gives the target slot its own handle to the object of the source slot.</summary>
    internal static void CloneGcHandle(NativeSlot* target, NativeSlot* source)
    {
        IntPtr handle = *(IntPtr*)source;
        object value = handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
        *(IntPtr*)target = GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    internal static void FreeGcHandle(NativeSlot* slot)
    {
        IntPtr handle = *(IntPtr*)slot;
        if (handle != IntPtr.Zero)
        {
            GCHandle.FromIntPtr(handle).Free();
            *(IntPtr*)slot = IntPtr.Zero;
        }
    }

    /// <summary>A new, empty native error list.</summary>
    internal static H_Error* NewError()
    {
        return NativeHeap.New<H_Error>();
    }

    /// <summary>The error list that swallows errors nobody reads.</summary>
    internal static H_Error* NoError()
    {
        return NativeHeap.Single<H_Error>("NoError");
    }

    /// <summary>The model manager that holds the global model object lists.</summary>
    internal static void* GetHMM()
    {
        return NativeHeap.Single("GetHMM", 64);
    }

    /// <summary>The ideal order length settings of a length part.</summary>
    internal static H_ProfileGroupIdealOrderLength* gge(H_LengthPart* part)
    {
        return NativeHeap.Member<H_ProfileGroupIdealOrderLength>(part, "gge");
    }

    /// <summary>Number of pointers in a native pointer array.</summary>
    internal static int Parray_Count(H_Parray* array)
    {
        return NativeHeap.Items(array).Count;
    }

    /// <summary>Pointer at the index of a native pointer array.</summary>
    internal static void* Parray_Get(H_Parray* array, int index)
    {
        return (void*)NativeHeap.Items(array)[index];
    }

    /// <summary>Number of pointers in a native list.</summary>
    internal static int List_Count(H_List* list)
    {
        return NativeHeap.Items(list).Count;
    }

    /// <summary>Pointer at the index of a native list.</summary>
    internal static void* List_Get(H_List* list, int index)
    {
        return (void*)NativeHeap.Items(list)[index];
    }

    /// <summary>Replaces the pointer at the index of a native pointer array.</summary>
    internal static void fll(H_Parray* array, int index, void* item)
    {
        NativeHeap.Items(array)[index] = (IntPtr)item;
    }

    /// <summary>Removes a pointer from a native list.</summary>
    internal static void flk(H_List* list, void* item)
    {
        NativeHeap.Items(list).Remove((IntPtr)item);
    }

    /// <summary>Removes a model object from a model object list.</summary>
    internal static void fnt(H_ModelObjectList* list, H_ModelObject* item)
    {
        NativeHeap.Items(list).Remove((IntPtr)item);
    }
    /// <summary>A native writer into a growing memory buffer.</summary>
    internal static IH_MemoryWriter* MemoryWriter_New()
    {
        return NativeHeap.New<IH_MemoryWriter>();
    }

    internal static int MemoryWriter_Size(IH_MemoryWriter* writer)
    {
        return NativeHeap.Items(writer).Count;
    }

    /// <summary>The bytes written so far.</summary>
    internal static byte* MemoryWriter_Data(IH_MemoryWriter* writer)
    {
        List<IntPtr> items = NativeHeap.Items(writer);
        byte* data = (byte*)NativeHeap.Member(writer, "data", (ulong)items.Count);
        for (int i = 0; i < items.Count; i++) data[i] = (byte)items[i];
        return data;
    }

    internal static void MemoryWriter_Delete(IH_MemoryWriter* writer)
    {
        NativeHeap.Free(writer);
    }

    /// <summary>A native reader over a copy of the bytes.</summary>
    internal static IH_MemoryReader* MemoryReader_New(byte* data, int size)
    {
        IH_MemoryReader* reader = NativeHeap.New<IH_MemoryReader>();
        List<IntPtr> items = NativeHeap.Items(reader);
        for (int i = 0; i < size; i++) items.Add((IntPtr)data[i]);
        return reader;
    }

    internal static void MemoryReader_Delete(IH_MemoryReader* reader)
    {
        NativeHeap.Free(reader);
    }
}

internal static unsafe partial class DllAccess
{
    /// <summary>The database id of an article, as a native wide string.</summary>
    internal static char* HP_PieceArticle_GetDbId(HP_Article* article)
    {
        return null;
    }
}

internal unsafe partial class Module1
{
    /// <summary>Reads a database id from its text.</summary>
    internal static void DbId_FromText(H_DbId* id, char* text)
    {
        NativeHeap.Set(id, "text", new string(text));
    }

    /// <summary>The text of a database id, its parts joined by the separator.</summary>
    internal static char* DbId_AsText(H_DbId* id, char* separator)
    {
        string text = NativeHeap.Get<string>(id, "text") ?? string.Empty;
        return NativeHeap.Chars(id, "asText", text.Replace("/", new string(separator)));
    }

    /// <summary>Removes the entry from an Excel header's entry list.</summary>
    internal static void gan(void* entries, H_ExcelHeaderEntry* entry)
    {
        NativeHeap.Items(entries).Remove((IntPtr)entry);
    }

    /// <summary>Removes the entry of the given name from an Excel header's entry list.</summary>
    internal static void gan(void* entries, sbyte* name)
    {
    }

    /// <summary>
    /// The language texts of a context: the lines "context, language, id, text" (tab-separated;
    /// language as its number) of the file TranslateTxt.txt in the working directory, the plain
    /// form of the kernel's TranslateTxt table. NONE is the user's program language.
    /// </summary>
    internal static HM_LanguageText* LanguageText_Load(char* context, Kernel.dotnet.eLanguageCode language)
    {
        HM_LanguageText* text = NativeHeap.New<HM_LanguageText>();
        string name = new string(context);
        int code = (int)(language == Kernel.dotnet.eLanguageCode.NONE ? ProgramLanguage : language);
        List<KeyValuePair<int, string>> entries = new List<KeyValuePair<int, string>>();
        if (System.IO.File.Exists("TranslateTxt.txt"))
        {
            foreach (string line in System.IO.File.ReadAllLines("TranslateTxt.txt"))
            {
                string[] fields = line.Split(new[] { '\t' }, 4);
                int lang, id;
                if (fields.Length == 4 && fields[0] == name && int.TryParse(fields[1], out lang) && lang == code && int.TryParse(fields[2], out id))
                {
                    entries.Add(new KeyValuePair<int, string>(id, fields[3]));
                }
            }
        }
        NativeHeap.Set(text, "entries", entries);
        return text;
    }

    internal static int LanguageText_Count(HM_LanguageText* text)
    {
        List<KeyValuePair<int, string>> entries = NativeHeap.Get<List<KeyValuePair<int, string>>>(text, "entries");
        return entries == null ? 0 : entries.Count;
    }

    internal static int LanguageText_Id(HM_LanguageText* text, int index)
    {
        return NativeHeap.Get<List<KeyValuePair<int, string>>>(text, "entries")[index].Key;
    }

    internal static char* LanguageText_Text(HM_LanguageText* text, int index)
    {
        return NativeHeap.Chars(text, "text", NativeHeap.Get<List<KeyValuePair<int, string>>>(text, "entries")[index].Value);
    }

    internal static void LanguageText_Release(HM_LanguageText* text)
    {
        NativeHeap.Free(text);
    }

    /// <summary>The user's program language.</summary>
    internal static Kernel.dotnet.eLanguageCode ProgramLanguage = Kernel.dotnet.eLanguageCode.LNG_USER1;
}

internal static unsafe partial class NativeModule
{
    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }
}

internal unsafe partial class Module1
{
    /// <summary>The user configuration of the kernel: one per process.</summary>
    internal static HP_UserConfiguration* UserConfiguration_Get()
    {
        return NativeHeap.Single<HP_UserConfiguration>("UserConfiguration");
    }

    internal static Kernel.dotnet.eLanguageCode UserConfiguration_ProgramLanguage(HP_UserConfiguration* configuration)
    {
        return ProgramLanguage;
    }

    internal static Kernel.dotnet.eLanguageCode UserConfiguration_DataLanguage(HP_UserConfiguration* configuration)
    {
        return ProgramLanguage;
    }

    internal static bool UserConfiguration_IsClient(HP_UserConfiguration* configuration)
    {
        return false;
    }

    /// <summary>A value of the configuration file: none is set here.</summary>
    internal static char* ConfigurationFile_Get(char* section, char* key)
    {
        return null;
    }
}
