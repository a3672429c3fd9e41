/*
 * Sets up two lists of exit function pointers, one in mvb, mvf and mvc and one in the app-domain
 * fields, each only after a gate check through Module1 helpers. It also resolves method tokens to
 * callable function pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Diagnostics;

internal partial class Module1
{
    /// <summary>
    /// End pointer of the app-domain list; it starts equal to the begin pointer.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Slot count of the app-domain list: 32 slots of 8 bytes fill its 256-byte allocation in a
    /// 64-bit process.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows API; a pointer it encodes must be decoded before it is dereferenced.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Calls Module1.sil and returns true only when Module1.sii returns true; otherwise sil is
    /// skipped.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryRegisterExitList()
    {
        bool registered = false;
        bool flag2 = sii();
        if (flag2)
        {
            sil();
            registered = true;
        }
        return registered;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryRegisterExitListBegin()
    {
        bool registered = false;
        bool flag2 = sii();
        if (flag2)
        {
            sim();
            registered = true;
        }
        return registered;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool InitializeAndCheckState()
    {
        sij();
        return sii();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void ResetExitState()
    {
        sik();
    }

    /// <summary>
    /// Returns 1 after allocating and storing the list when InitializeAndCheckState is true, and 0
    /// otherwise, leaving the fields untouched.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        bool flag2 = InitializeAndCheckState() == flag;
        if (flag2)
        {
            IntPtr listMemory = Marshal.AllocHGlobal(256);
            // mvb and mvf get the same encoded pointer and mvc the slot count 32, matching the
            // app-domain list set up below.
            mvb = (delegate*<void>*)EncodePointer(listMemory.ToPointer());
            mvf = mvb;
            mvc = 32uL;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_app_domain()
    {
        bool flag = true;
        bool flag2 = InitializeAndCheckState() == flag;
        if (flag2)
        {
            IntPtr listMemory = Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(listMemory.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        // Unlike _initatexit_m, it returns 1 even when the check fails and nothing is allocated.
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(d.ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        // The pointer argument's value is taken as a metadata token; the nint-to-int cast keeps
        // only its low 32 bits.
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
