// Native-kernel stand-in (not the project's code): the permanent data the kernel holds. It knows
// the kinds of permanent data the program edits (each with the name of its main group); opened,
// the permanent data holds for each kind its main group "DRAVATRO/<name>", which links the user's
// group "K/<name>", the recycle bin "K/<name>RecycleBin" and the group of the data in no group
// "SYS/<name>", all empty. The objects the program stores are listed by type and code, a group
// keeps the links the program writes into it, and a deleted object leaves the lists.
using System;
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    /// <summary>The kinds of permanent data: type, name and the name of the kind's main group.</summary>
    private static readonly (VELRANEX_pt_type Type, string Name, string MainGroup)[] s_Kinds =
    {
        (VELRANEX_pt_type.E_PT_JOB, "Jobs", "Job"),
        (VELRANEX_pt_type.E_PT_ORDER, "Orders", "Order"),
        (VELRANEX_pt_type.PT_CONSTRUCTION_ID, "Constructions", "Construction"),
        (VELRANEX_pt_type.PT_MELTPROFIL_ID, "Length articles", "LengthArticle"),
        (VELRANEX_pt_type.PT_ACC_ARTICLE_ID, "Piece articles", "PieceArticle"),
        (VELRANEX_pt_type.PT_PRO_LENGTH_ID, "Part length articles", "PartLengthArticle"),
        (VELRANEX_pt_type.PT_EDGE_TYPE_ID, "Edge types", "EdgeType"),
        (VELRANEX_pt_type.PT_EDGE_TYPE_MACRO_ID, "Edge type macros", "EdgeTypeMacro"),
        (VELRANEX_pt_type.PT_GLAZ_BEAD_STYLE_ID, "Node types", "NodeType"),
        (VELRANEX_pt_type.PT_GLAZ_BEAD_STYLE_MACRO_ID, "Node type macros", "NodeTypeMacro"),
        (VELRANEX_pt_type.PT_INFILL_TYPE_ID, "Infill types", "InfillType"),
        (VELRANEX_pt_type.PT_INFILL_TYPE_MACRO_ID, "Infill type macros", "InfillTypeMacro"),
        (VELRANEX_pt_type.PT_CAA_MATERIAL, "Materials", "Material"),
        (VELRANEX_pt_type.VELRANEX_pt_surface_finish, "Surface finishes", "SurfaceFinish"),
        (VELRANEX_pt_type.pt_Action, "Actions", "Action"),
        (VELRANEX_pt_type.E_PT_ROLE, "Roles", "Role"),
        ((VELRANEX_pt_type)31, "Texts", "Text"),
        (VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY, "Addresses", "Address"),
    };

    /// <summary>The stored objects ("type/code"), in the order they were first stored.</summary>
    private static readonly List<string> s_Stored = new List<string>();

    private static bool s_PermanentDataOpened;

    #region The kinds of permanent data

    internal static int PermanentData_Count(bool onlyCustomerData, bool allTypes) => s_Kinds.Length;

    internal static VELRANEX_pt_type PermanentData_Type(int index) => s_Kinds[index].Type;

    internal static string PermanentData_Name(int index) => s_Kinds[index].Name;

    internal static int PermanentData_Icon(int index) => index + 1;

    internal static string PermanentData_MainGroupName(int index) => s_Kinds[index].MainGroup;

    internal static E_TYPE_EDIT PermanentData_TypeEdit(int index) => E_TYPE_EDIT.TYPE_TABBED_NOT_MODAL;

    internal static bool PermanentData_FlatTreeView(int index) => false;

    internal static string PermanentData_PrefixSeparator(int index) => "/";

    internal static int DataBaseContainer_LibraryCount(H_DataBaseContainer* container) => s_Kinds.Length;

    internal static int DataBaseContainer_LibraryType(H_DataBaseContainer* container, int index) => (int)s_Kinds[index].Type;

    internal static string DataBaseContainer_LibraryName(H_DataBaseContainer* container, int index) => s_Kinds[index].Name;

    #endregion

    #region The open permanent data

    /// <summary>The permanent data the kernel has open; opened the first time it is asked for.</summary>
    internal static HP_PermanentData* PermanentData_GetCurrent()
    {
        lock (s_Objects)
        {
            if (!s_PermanentDataOpened)
            {
                s_PermanentDataOpened = true;
                foreach (var kind in s_Kinds)
                {
                    string[] groups = { "K/" + kind.MainGroup, "K/" + kind.MainGroup + "RecycleBin", "SYS/" + kind.MainGroup };
                    List<HN_Group.Link> links = new List<HN_Group.Link>();
                    foreach (string code in groups)
                    {
                        StoreGroup(code, new List<HN_Group.Link>());
                        links.Add(new HN_Group.Link { Code = code, Type = VELRANEX_pt_type.E_PT_GROUP });
                    }
                    VelranexObject_SetDescription(StoreGroup("DRAVATRO/" + kind.MainGroup, links), kind.Name);
                }
            }
        }
        return NativeHeap.Single<HP_PermanentData>("PermanentData");
    }

    private static HP_VelranexPtObject* StoreGroup(string code, List<HN_Group.Link> links)
    {
        HP_VelranexPtObject* group = VelranexObject_Open((int)VELRANEX_pt_type.E_PT_GROUP, code);
        VelranexObject_SetValue(group, "links", links);
        VelranexObject_Save(group);
        return group;
    }

    /// <summary>The codes of the stored objects of the type.</summary>
    internal static string[] PermanentData_Codes(int type)
    {
        string prefix = type + "/";
        lock (s_Objects)
        {
            return s_Stored.FindAll(key => key.StartsWith(prefix)).ConvertAll(key => key.Substring(prefix.Length)).ToArray();
        }
    }

    /// <summary>The codes of the stored piece or length articles.</summary>
    internal static string[] Article_Codes(bool pieceArticles) => PermanentData_Codes((int)(pieceArticles ? VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE : VELRANEX_pt_type.VELRANEX_ARTICLE_LENGTH));

    /// <summary>The groups of the kind: its main group and the groups linked below it.</summary>
    internal static int Group_Count(int type) => KindGroups(type).Count;

    internal static string Group_Code(int type, int index) => KindGroups(type)[index];

    private static List<string> KindGroups(int type)
    {
        List<string> codes = new List<string>();
        int kind = Array.FindIndex(s_Kinds, k => (int)k.Type == type);
        if (kind >= 0)
        {
            AddGroup(codes, "DRAVATRO/" + s_Kinds[kind].MainGroup);
        }
        return codes;
    }

    private static void AddGroup(List<string> codes, string code)
    {
        string key = (int)VELRANEX_pt_type.E_PT_GROUP + "/" + code;
        lock (s_Objects)
        {
            if (codes.Contains(code) || !s_Stored.Contains(key))
            {
                return;
            }
        }
        codes.Add(code);
        List<HN_Group.Link> links = VelranexObject_GetValue(VelranexObject_Open((int)VELRANEX_pt_type.E_PT_GROUP, code), "links") as List<HN_Group.Link>;
        foreach (HN_Group.Link link in links ?? new List<HN_Group.Link>())
        {
            if (link.Type == VELRANEX_pt_type.E_PT_GROUP)
            {
                AddGroup(codes, link.Code);
            }
        }
    }

    #endregion

    #region Storing and deleting objects

    /// <summary>Stores the object: it is listed with the objects of its type from now on.</summary>
    internal static void VelranexObject_Save(HP_VelranexPtObject* anObject)
    {
        lock (s_Objects)
        {
            foreach (KeyValuePair<string, IntPtr> stored in s_Objects)
            {
                if (stored.Value == (IntPtr)anObject && !s_Stored.Contains(stored.Key))
                {
                    s_Stored.Add(stored.Key);
                }
            }
        }
    }

    internal static void VelranexObject_Delete(int type, string code)
    {
        string key = type + "/" + code;
        lock (s_Objects)
        {
            s_Stored.Remove(key);
            if (s_Objects.TryGetValue(key, out IntPtr pointer))
            {
                s_Objects.Remove(key);
                NativeHeap.Free((void*)pointer);
            }
        }
    }

    #endregion
}
