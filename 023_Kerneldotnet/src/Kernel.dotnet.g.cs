using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static unsafe void* ExitHandlePointer;

	[FixedAddressValueType]
	internal static int LockDepth;

	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	[DllImport("KERNEL32.dll")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe NativeHandleSlot* InitHandleSlot(NativeHandleSlot* slot)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(long*)slot = (long)handle.ToPointer();
		return slot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetStoredValue()
	{
		if (ExitHandlePointer != null)
		{
			IntPtr value = new IntPtr(ExitHandlePointer);
			return GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void StoreValue(object value)
	{
		ExitHandlePointer = null;
		fjr(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasStoredValue()
	{
		int hasValue;
		if (fjs() == null)
		{
			hasValue = 0;
		}
		else
		{
			hasValue = 1;
		}
		return hasValue != 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void BeginLockDepth()
	{
		if (!HasStoredValue())
		{
			StoreValue(new object());
			LockDepth = 0;
		}
		LockDepth++;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EndLockDepth()
	{
		LockDepth--;
		if (LockDepth == 0)
		{
			fjt();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterMonitor()
	{
		Monitor.Enter(fjs());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitMonitor()
	{
		Monitor.Exit(fjs());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterMonitor()
	{
		bool result = false;
		if (HasStoredValue())
		{
			EnterMonitor();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitMonitor()
	{
		bool result = false;
		if (HasStoredValue())
		{
			ExitMonitor();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLockReady()
	{
		BeginLockDepth();
		return HasStoredValue();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EndLockScope()
	{
		EndLockDepth();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		int result = default(int);
		if (EnsureLockReady() == true)
		{
			IntPtr sources = Marshal.AllocHGlobal(256);
			djs = (delegate*<void>*)EncodePointer(sources.ToPointer());
			djw = djs;
			djt = 32uL;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		if (EnsureLockReady() == true)
		{
			IntPtr sources = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(sources.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ModuleAnchor.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
