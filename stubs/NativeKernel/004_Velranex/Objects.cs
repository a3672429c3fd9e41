// Native-kernel stand-in (not the project's code): the native objects whose members the 004 code
// reads: the application's object (its candidate boxes and the load indicator of the permanent
// data), the object handler of the user configuration, the tree objects and the licence manager.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>The permanent data part of the application object.</summary>
[NativeCppClass]
public struct HP_PermanentDataPart
{
    public SCT_PointInt ID_box_candidat;
    public byte m_bLoaded;

    /// <summary>True once permanent data was loaded into the application.</summary>
    public bool GetLoadIndicator()
    {
        return m_bLoaded != 0;
    }
}

/// <summary>The calculation part of the application object.</summary>
[NativeCppClass]
public struct HP_CalculationPart
{
    public HP_PermanentDataPart sc_permanent_data;
}

/// <summary>The application's object, which the main window keeps.</summary>
[NativeCppClass]
public struct HP_VelranexPtObject
{
    public SCT_PointInt sc_dim_box_candidat;
    public HP_CalculationPart sc_clc_sup;
}

/// <summary>An object of the job tree, as a tree node holds it.</summary>
[NativeCppClass]
public struct VELRANEX_ptObject
{
    public VELRANEX_pt_type pType;
}

/// <summary>The kernel's object handler; in the manager it holds the user configuration.</summary>
[NativeCppClass]
public unsafe struct H_VelranexObjectHandler
{
    public byte m_bAdminConfiguration;

    public static H_VelranexObjectHandler* The_new()
    {
        return NativeHeap.New<H_VelranexObjectHandler>();
    }

    public static H_VelranexObjectHandler* New(H_VelranexObjectHandler* memory)
    {
        return memory;
    }

    public static void delete(H_VelranexObjectHandler* handler)
    {
        NativeHeap.Free(handler);
    }

    public bool IsAdminConfiguration()
    {
        return m_bAdminConfiguration != 0;
    }

    public void CloseLanguageGroup()
    {
    }
}

/// <summary>The lock a user holds on an object.</summary>
[NativeCppClass]
public struct H_LockData
{
    public byte m_bLocked;
}

/// <summary>
/// The licence manager of the kernel. This stand-in holds no licence: the state is "not activated"
/// (10) and every activation goes to the licence web service, which refuses it.
/// </summary>
public static unsafe class HLicenseManager
{
    public const int LicenseNotActivated = 10;

    [NativeCppClass]
    public struct Manager
    {
        public int m_iState;
        public byte m_bLicensed;
    }

    /// <summary>0 when a valid licence is installed, else the error code of the licence.</summary>
    public static int GetLicenseState(Manager* manager)
    {
        if (manager->m_bLicensed != 0)
        {
            return 0;
        }
        return manager->m_iState == 0 ? LicenseNotActivated : manager->m_iState;
    }

    /// <summary>Asks the licence web service to activate the key; returns its result code.</summary>
    public static int ActivateLicense(Manager* manager, string serialKey, string firstname, string lastname, string email, string computerIds)
    {
        int result = LicenseWeb.WebManager.ActivateLicense(serialKey, firstname, lastname, email, computerIds, 0, "", "", "", "", "", "").Result;
        manager->m_iState = result;
        manager->m_bLicensed = (byte)(result == 0 ? 1 : 0);
        return result;
    }

    /// <summary>Asks the licence web service to release the key from this computer.</summary>
    public static int UnlinkLicense(Manager* manager, string serialKey, string computerIds)
    {
        return LicenseWeb.WebManager.UseLicense(serialKey, computerIds, 0, "unlink", "", "", "", "", "").Result;
    }

    public static Manager* GetLicenseManagerPtr()
    {
        return NativeHeap.Single<Manager>("HLicenseManager");
    }

    public static bool IsLicenseManagerAvailable(Manager* manager)
    {
        return manager != null;
    }

    public static void SetModuleState(Manager* manager, int moduleId, bool enabled)
    {
        NativeHeap.Set(manager, "module" + moduleId, enabled);
    }

    /// <summary>The modules of the installed licence: none, as no licence is installed.</summary>
    public static int GetModuleCount(Manager* manager)
    {
        return 0;
    }

    public static int GetModuleId(Manager* manager, int index)
    {
        return index;
    }

    public static string GetModuleName(Manager* manager, int moduleId)
    {
        return "";
    }

    public static bool GetModuleState(Manager* manager, int moduleId)
    {
        return NativeHeap.Get<bool>(manager, "module" + moduleId);
    }
}

/// <summary>Permanent data the kernel has open.</summary>
[NativeCppClass]
public struct HP_PermanentData
{
}

/// <summary>The database container of the open permanent data.</summary>
[NativeCppClass]
public struct H_DataBaseContainer
{
}
