/*
 * Handles load and unload bookkeeping for a mixed native and managed module, and maps native
 * structures to and from node trees. InitializeLanguageSupport raises the counter cws. Cleanup or
 * DomainUnload lowers it again, and they run dvj only when it reaches zero. A GCHandle stored in
 * the first 8 bytes of a native struct carries the failure message. A reference-counted lock
 * object and two 256-byte exit lists are also set up here. Each mapper's GetComposite builds
 * LeafNode and CompositeNode children in a fixed order. Its GetObject walks the same positions and
 * copies values back through each leaf's ObjectPointer, so the two methods must keep their layouts
 * in step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static a.bz nativeState;
	/// <summary>
	/// Set to 1 atomically by the first DomainUnload, so the teardown in that method runs at most
	/// once however many unload events arrive.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadStarted;
	/// <summary>
	/// While this is zero, DomainUnload skips all teardown.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;
	/// <summary>
	/// End of the app-domain exit list. _initatexit_app_domain sets it equal to the begin pointer,
	/// which marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Raw GCHandle value, or null when no handle is held. GetLockHandle returns null for null, and
	/// SetLockObject clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;
	/// <summary>
	/// Number of AddLockRef calls not yet matched by RemoveLockRef. It is reset to 0 whenever
	/// AddLockRef has to create a new lock object.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;
	/// <summary>
	/// Start of the app-domain exit list, stored in the form returned by EncodePointer rather than
	/// as the raw address.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Windows API that returns an encoded form of a pointer. Values stored through it must be
	/// passed through DecodePointer before use as addresses.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Runs teardown only when initialized is nonzero and this call is the first to swap
	/// unloadStarted from 0 to 1. A repeated or concurrent unload skips everything. dvh always
	/// runs, and dvj runs only if the decrement brought cws to zero. For example, with cws at 2 the
	/// count drops to 1 and dvj is skipped.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static void DomainUnload(object sender, EventArgs e)
	{
		if (initialized != 0 && Interlocked.Exchange(ref unloadStarted, 1) == 0)
		{
			// The zero test is captured before dvh runs, so the decision reflects this decrement
			// only.
			bool wasLastReference = Interlocked.Decrement(ref cws) == 0;
			dvh();
			if (wasLastReference)
			{
				dvj();
			}
		}
	}
	/// <summary>
	/// Undoes one increment of cws, like DomainUnload but without the once-only guard.
	/// InitializeLanguageSupport uses it to roll back after a failure. If the teardown itself
	/// throws, duh receives both the original innerException and the new one, or null for a throw
	/// that is not an Exception.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void Cleanup(c.LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			bool wasLastReference = Interlocked.Decrement(ref cws) == 0;
			dvh();
			if (wasLastReference)
			{
				dvj();
			}
		}
		catch (Exception ex)
		{
			duh(innerException, ex);
		}
		catch
		{
			duh(innerException, null);
		}
	}
	/// <summary>
	/// Puts a fresh, empty GCHandle into the struct's first 8 bytes. It must run before
	/// SetHandleString or GetHandleString, and be paired with DestructLanguageSupport to free that
	/// handle.
	/// </summary>
	[SecurityCritical]
	internal unsafe static c.LanguageSupport* ConstructLanguageSupport(c.LanguageSupport* languageSupport)
	{
		AllocHandle((gg*)languageSupport);
		return languageSupport;
	}
	[SecurityCritical]
	internal unsafe static void DestructLanguageSupport(c.LanguageSupport* languageSupport)
	{
		FreeHandle((gg*)languageSupport);
	}
	/// <summary>
	/// Stores the failure message first, so any later exception reaches dui with that text. It then
	/// raises cws and calls dvg.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void InitializeLanguageSupport(c.LanguageSupport* languageSupport)
	{
		bool countRaised = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleString((gg*)languageSupport, "The C++ module failed to load.\n");
			// The increment sits in the finally of an empty try inside a constrained region. This
			// keeps the increment and the setting of countRaised together, so a thread abort
			// cannot separate them.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref cws);
				countRaised = true;
			}
			dvg(languageSupport);
		}
		catch (Exception ex)
		{
			// Cleanup runs only if the increment happened. A failure in SetHandleString, for
			// example, leaves cws untouched rather than lowering it.
			if (countRaised)
			{
				Cleanup(languageSupport, ex);
			}
			// Reads the message back through the handle, so dui gets whatever text was stored
			// before the failure.
			dui(GetHandleString((gg*)languageSupport), ex);
		}
		catch
		{
			if (countRaised)
			{
				Cleanup(languageSupport, null);
			}
			dui(GetHandleString((gg*)languageSupport), null);
		}
	}
	/// <summary>
	/// Reads the first 8 bytes as a GCHandle value. A null target gives null, and a target that is
	/// not a string makes the cast throw InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetHandleString(gg* handle)
	{
		return (string)GCHandle.FromIntPtr((IntPtr)(*(long*)handle)).Target;
	}
	/// <summary>
	/// GCHandle is a struct, but setting Target on this copy updates the shared handle slot. Later
	/// reads through the stored value therefore see the new text.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static gg* SetHandleString(gg* handle, string text)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr((IntPtr)(*(long*)handle));
		gcHandle.Target = text;
		return handle;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHandle(gg* handle)
	{
		// The slot is zeroed after freeing, so it no longer holds the freed handle. A second
		// FreeHandle would then fail in FromIntPtr on zero instead of freeing a stale handle.
		GCHandle.FromIntPtr((IntPtr)(*(long*)handle)).Free();
		*(long*)handle = 0L;
	}
	/// <summary>
	/// Allocates a normal handle with a null target and writes its value into the first 8 bytes,
	/// overwriting whatever was there.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static gg* AllocHandle(gg* handle)
	{
		*(long*)handle = (long)(IntPtr)GCHandle.Alloc(null);
		return handle;
	}
	/// <summary>
	/// Returns the boxed GCHandle for lockHandle, or null when no handle is held.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetLockHandle()
	{
		if (lockHandle == null)
		{
			return null;
		}
		return GCHandle.FromIntPtr((IntPtr)lockHandle);
	}
	/// <summary>
	/// Clears the raw handle before passing the new lock object to dvw.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetLockObject(object value)
	{
		lockHandle = null;
		dvw(value);
	}
	/// <summary>
	/// The lock counts as initialized whenever dvx yields an object. EnterLock and ExitLock use
	/// that same object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return dvx() != null;
	}
	/// <summary>
	/// The first call, or any call made while no lock object exists, creates a new object and
	/// resets the count. Either way the count ends at one more than before, so the first call
	/// leaves it at 1.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockRef()
	{
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount = lockRefCount + 1;
	}
	/// <summary>
	/// dvy runs when the count returns to zero. After two AddLockRef calls, the second
	/// RemoveLockRef takes the count from 1 to 0 and triggers it.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockRef()
	{
		lockRefCount = lockRefCount - 1;
		if (lockRefCount == 0)
		{
			dvy();
		}
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		// Monitor.Enter throws ArgumentNullException when dvx yields null, so callers unsure of
		// initialization should use TryEnterLock.
		Monitor.Enter(dvx());
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(dvx());
	}
	/// <summary>
	/// Enters the lock only if the lock object exists, and returns false without blocking
	/// otherwise.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Mirrors TryEnterLock. Exiting a monitor this thread does not hold makes Monitor.Exit throw
	/// SynchronizationLockException.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Adds a reference, creating the lock object if needed, then reports whether a lock object now
	/// exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockInitialized();
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		RemoveLockRef();
	}
	/// <summary>
	/// Sets up the module-level exit list held in cxj, cxn and cxk. It returns 1 on success and 0
	/// when InitializeLock reports no lock object, in which case the fields are left unchanged.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool b = true;
		int result = 0;
		if (InitializeLock() == b)
		{
			// AllocHGlobal throws OutOfMemoryException if it cannot allocate the 256 bytes.
			IntPtr listMemory = Marshal.AllocHGlobal(256);
			cxj = (delegate*<void>*)EncodePointer(listMemory.ToPointer());
			// The end pointer starts equal to the begin pointer, so the list starts empty.
			cxn = cxj;
			cxk = 32uL;
			result = 1;
		}
		return result;
	}
	/// <summary>
	/// App-domain counterpart of _initatexit_m. It returns 1 even when the lock could not be
	/// initialized, in which case the list fields keep their previous values.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		bool b = true;
		if (InitializeLock() == b)
		{
			IntPtr listMemory = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(listMemory.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}
	[DebuggerStepThrough]
	internal static ModuleHandle GetModuleHandle()
	{
		// Handle of the module that defines c.ThisModule, used to resolve metadata tokens.
		return typeof(c.ThisModule).Module.ModuleHandle;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
	{
		// The pointer argument carries a metadata token rather than an address. It is narrowed to
		// int, resolved to a method handle in this module, and that method's native entry point is
		// returned.
		return (delegate*<void*>)GetModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer().ToPointer();
	}
}

/// <summary>
/// An opaque 24-byte native value. Only the first 8 bytes are declared as a field, and Size
/// reserves the rest. Copies go through ejg so that native copy semantics apply.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct H_Point2D
{
	private long _storage;
	[SpecialName]
	public static unsafe void MarshalCopy(H_Point2D* target, H_Point2D* source)
	{
		Module1.ejg(target, source);
	}
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal partial struct H_Flags32
{
	private long _storage;
	[SpecialName]
	public static unsafe void MarshalCopy(H_Flags32* target, H_Flags32* source)
	{
		Module1.dxm(target, source);
	}
}
[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal partial struct H_String
{
	private long _storage;
	[SpecialName]
	public static unsafe void MarshalCopy(H_String* target, H_String* source)
	{
		Module1.dwl(target, source);
	}
	[SpecialName]
	public static unsafe void MarshalDestroy(H_String* target)
	{
		Module1.dwm(target);
	}
}
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
[UnsafeValueType]
[CLSCompliant(false)]
public partial struct H_DbId
{
	private long _storage;
	[SpecialName]
	public static unsafe void MarshalCopy(H_DbId* target, H_DbId* source)
	{
		Module1.dxw(target, source);
	}
}

namespace HN_Mappers
{
	using HMerge.Base;

	public class HN_LanguageTextId_Mapper
	{
		public HN_LanguageTextId_Mapper()
		{
		}
		public unsafe void GetObject(H_LanguageTextId* languageText, ICompositeNode topNode)
		{
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;

	public class HN_CALCULATION_INFO_MAPPER
	{
		public HN_CALCULATION_INFO_MAPPER()
		{
		}
		/// <summary>
		/// Builds three composites in the fixed order cutting loss, accessory wastage and fitting
		/// wastage. Each holds a mode leaf and a cost-number leaf, and its own ObjectPointer is the
		/// mode's int address. With parentKey "Calc.", the first mode leaf's key is
		/// "Calc.Automatic1.Type". Any nonzero mode shows "Automatically" and zero shows
		/// "Manually".
		/// </summary>
		public unsafe INode[] GetComposite(CALCULATION_INFO* calcInfo, string parentKey)
		{
			string cuttingLossMode;
			if (*Module1.efm(calcInfo) != 0)
			{
				cuttingLossMode = "Automatically";
			}
			else
			{
				cuttingLossMode = "Manually";
			}
			INode[] cuttingLossNodes = new INode[]
			{
				new LeafNode(parentKey + "Automatic1.Type", "Type", cuttingLossMode, new IntPtr(Module1.efm(calcInfo))),
				new LeafNode(parentKey + "Automatic1.CostNumber", "Cost number", new string(Module1.dxt(Module1.efj(calcInfo))), new IntPtr(Module1.efj(calcInfo)))
			};
			CompositeNode cuttingLossNode = new CompositeNode(parentKey + "Automatic1", "Cutting loss", new IntPtr(Module1.efm(calcInfo)), cuttingLossNodes);
			string accessoryWastageMode;
			if (*Module1.edx(calcInfo) != 0)
			{
				accessoryWastageMode = "Automatically";
			}
			else
			{
				accessoryWastageMode = "Manually";
			}
			INode[] accessoryWastageNodes = new INode[]
			{
				new LeafNode(parentKey + "Automatic2.Type", "Type", accessoryWastageMode, new IntPtr(Module1.edx(calcInfo))),
				new LeafNode(parentKey + "Automatic2.CostNumber", "Cost number", new string(Module1.dxt(Module1.efk(calcInfo))), new IntPtr(Module1.efk(calcInfo)))
			};
			CompositeNode accessoryWastageNode = new CompositeNode(parentKey + "Automatic2", "Wastage (gasgets/accessories)", new IntPtr(Module1.edx(calcInfo)), accessoryWastageNodes);
			string fittingWastageMode;
			if (*Module1.edy(calcInfo) != 0)
			{
				fittingWastageMode = "Automatically";
			}
			else
			{
				fittingWastageMode = "Manually";
			}
			INode[] fittingWastageNodes = new INode[]
			{
				new LeafNode(parentKey + "Automatic3.Type", "Type", fittingWastageMode, new IntPtr(Module1.edy(calcInfo))),
				new LeafNode(parentKey + "Automatic3.CostNumber", "Cost number", new string(Module1.dxt(Module1.efl(calcInfo))), new IntPtr(Module1.efl(calcInfo)))
			};
			CompositeNode fittingWastageNode = new CompositeNode(parentKey + "Automatic3", "Wastage (fittings)", new IntPtr(Module1.edy(calcInfo)), fittingWastageNodes);
			return new INode[]
			{
				cuttingLossNode,
				accessoryWastageNode,
				fittingWastageNode
			};
		}
		/// <summary>
		/// Expects the layout GetComposite produces: three composites, each with an int mode leaf
		/// at index 0 and an H_String leaf at index 1. Mode ints are copied by value, and cost
		/// numbers are copied through edk. A tree in another shape throws InvalidCastException or
		/// ArgumentOutOfRangeException.
		/// </summary>
		public unsafe void GetObject(CALCULATION_INFO* calcInfo, ICompositeNode topNode)
		{
			ICompositeNode compositeNode = (ICompositeNode)topNode.Children[0];
			LeafNode leafNode = (LeafNode)compositeNode.Children[0];
			IntPtr objectPointer = leafNode.ObjectPointer;
			*Module1.efm(calcInfo) = *(int*)objectPointer.ToPointer();
			LeafNode leafNode2 = (LeafNode)compositeNode.Children[1];
			IntPtr objectPointer2 = leafNode2.ObjectPointer;
			Module1.edk(Module1.efj(calcInfo), (H_String*)objectPointer2.ToPointer());
			ICompositeNode compositeNode2 = (ICompositeNode)topNode.Children[1];
			LeafNode leafNode3 = (LeafNode)compositeNode2.Children[0];
			IntPtr objectPointer3 = leafNode3.ObjectPointer;
			*Module1.edx(calcInfo) = *(int*)objectPointer3.ToPointer();
			LeafNode leafNode4 = (LeafNode)compositeNode2.Children[1];
			IntPtr objectPointer4 = leafNode4.ObjectPointer;
			Module1.edk(Module1.efk(calcInfo), (H_String*)objectPointer4.ToPointer());
			ICompositeNode compositeNode3 = (ICompositeNode)topNode.Children[2];
			LeafNode leafNode5 = (LeafNode)compositeNode3.Children[0];
			IntPtr objectPointer5 = leafNode5.ObjectPointer;
			*Module1.edy(calcInfo) = *(int*)objectPointer5.ToPointer();
			LeafNode leafNode6 = (LeafNode)compositeNode3.Children[1];
			IntPtr objectPointer6 = leafNode6.ObjectPointer;
			Module1.edk(Module1.efl(calcInfo), (H_String*)objectPointer6.ToPointer());
		}
	}
}
namespace HN_Mappers
{
	public class HN_CostList_Mapper
	{
		public HN_CostList_Mapper()
		{
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;

	public class HN_Cost_Mapper
	{
		public HN_Cost_Mapper()
		{
		}
		/// <summary>
		/// Returns twelve nodes in a fixed order. Each string.Concat with two empty strings just
		/// gives parentKey plus the name, so "X." yields "X.Formula". Every leaf but the last two
		/// keeps the address of its native field. The value-condition leaf carries 1 or 0 with its
		/// text, and the flags leaf carries the dereferenced dxb value, both without an address.
		/// </summary>
		public unsafe INode[] GetComposite(H_Cost* cost, string parentKey)
		{
			bool valueCondition = Module1.eeo(cost);
			string valueConditionText;
			if (valueCondition)
			{
				valueConditionText = "True";
			}
			else
			{
				valueConditionText = "False";
			}
			// The names composite is built by HN_LanguageItemList_Mapper under key parentKey +
			// "Name".
			HN_LanguageItemList_Mapper languageItemListMapper = new HN_LanguageItemList_Mapper();
			INode[] nodes = new INode[]
			{
				new LeafNode(parentKey + "CostType", "Cost type", new string(Module1.efv(Module1.eef(cost))), new IntPtr(Module1.eef(cost))),
				languageItemListMapper.GetComposite(Module1.eea(cost), parentKey + "Name", "Names"),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"Formula",
					"",
					""
				}), "Formula", new string(Module1.dxt(Module1.eek(cost))), new IntPtr(Module1.eek(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"Formula0",
					"",
					""
				}), "Formula0", new string(Module1.dxt(Module1.eel(cost))), new IntPtr(Module1.eel(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"Formula1",
					"",
					""
				}), "Formula1", new string(Module1.dxt(Module1.eem(cost))), new IntPtr(Module1.eem(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"FormulaCond",
					"",
					""
				}), "Formula cond", new string(Module1.dxt(Module1.een(cost))), new IntPtr(Module1.een(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"Value0",
					"",
					""
				}), "Value 0", (*Module1.eeg(cost)).ToString(), new IntPtr(Module1.eeg(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"Value0_0",
					"",
					""
				}), "Value 0_0", (*Module1.eeh(cost)).ToString(), new IntPtr(Module1.eeh(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"Value1_0",
					"",
					""
				}), "Value 1_0", (*Module1.eei(cost)).ToString(), new IntPtr(Module1.eei(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"IsCurrencyValue",
					"",
					""
				}), "Is currency value", (Module1.efn(Module1.eej(cost)) != 0) ? "True" : "False", new IntPtr(Module1.eej(cost))),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"ValueCondition",
					"",
					""
				}), "Value condition", valueCondition ? 1 : 0, valueConditionText),
				new LeafNode(string.Concat(new string[]
				{
					parentKey,
					"Flags",
					"",
					""
				}), "Flags", *Module1.dxb(Module1.edz(cost)))
			};
			return nodes;
		}
	}
}
namespace HN_Mappers
{
	public class HN_CalculationCoefficientList_Mapper
	{
		public HN_CalculationCoefficientList_Mapper()
		{
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;

	public class HN_CalculationCoefficient_Mapper
	{
		public HN_CalculationCoefficient_Mapper()
		{
		}
		/// <summary>
		/// Reads seven leaves by position: cost type, a string, a double, two strings, a double and
		/// a database id. Strings are copied with edk, the cost type with ean and the id with eaa.
		/// The doubles are assigned straight from the leaf addresses.
		/// </summary>
		public unsafe void GetObject(H_CalculationCoefficient* calcCoefficient, ICompositeNode topNode)
		{
			LeafNode leafNode = (LeafNode)topNode.Children[0];
			IntPtr objectPointer = leafNode.ObjectPointer;
			Module1.ean(Module1.efo(calcCoefficient), (H_CostType*)objectPointer.ToPointer());
			LeafNode leafNode2 = (LeafNode)topNode.Children[1];
			IntPtr objectPointer2 = leafNode2.ObjectPointer;
			Module1.edk(Module1.efp(calcCoefficient), (H_String*)objectPointer2.ToPointer());
			LeafNode leafNode3 = (LeafNode)topNode.Children[2];
			IntPtr objectPointer3 = leafNode3.ObjectPointer;
			*Module1.efq(calcCoefficient) = *(double*)objectPointer3.ToPointer();
			LeafNode leafNode4 = (LeafNode)topNode.Children[3];
			IntPtr objectPointer4 = leafNode4.ObjectPointer;
			Module1.edk(Module1.efr(calcCoefficient), (H_String*)objectPointer4.ToPointer());
			LeafNode leafNode5 = (LeafNode)topNode.Children[4];
			IntPtr objectPointer5 = leafNode5.ObjectPointer;
			Module1.edk(Module1.efs(calcCoefficient), (H_String*)objectPointer5.ToPointer());
			LeafNode leafNode6 = (LeafNode)topNode.Children[5];
			IntPtr objectPointer6 = leafNode6.ObjectPointer;
			*Module1.eft(calcCoefficient) = *(double*)objectPointer6.ToPointer();
			LeafNode leafNode7 = (LeafNode)topNode.Children[6];
			IntPtr objectPointer7 = leafNode7.ObjectPointer;
			Module1.eaa(Module1.efu(calcCoefficient), (H_DbId*)objectPointer7.ToPointer());
		}
	}
}
namespace HN_Mappers
{
	public class HN_CalculationTablePieceArticleDiscountList_Mapper
	{
		public HN_CalculationTablePieceArticleDiscountList_Mapper()
		{
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;

	public class HN_CalculationTablePieceArticleDiscount_Mapper
	{
		public HN_CalculationTablePieceArticleDiscount_Mapper()
		{
		}
		/// <summary>
		/// Reads seven children by position. Index 4 must be a composite, which HN_Price_Mapper
		/// writes into the price field. The others are leaves whose addresses supply an article id
		/// via efi, a string via edk, an id via eaa, a double and two ints.
		/// </summary>
		public unsafe void GetObject(H_CalculationTablePieceArticleDiscount* calcTablePieceArticleDicount, ICompositeNode topNode)
		{
			LeafNode leafNode = (LeafNode)topNode.Children[0];
			IntPtr objectPointer = leafNode.ObjectPointer;
			Module1.efi(Module1.eez(calcTablePieceArticleDicount), (H_ArticleId*)objectPointer.ToPointer());
			LeafNode leafNode2 = (LeafNode)topNode.Children[1];
			IntPtr objectPointer2 = leafNode2.ObjectPointer;
			Module1.edk(Module1.efa(calcTablePieceArticleDicount), (H_String*)objectPointer2.ToPointer());
			LeafNode leafNode3 = (LeafNode)topNode.Children[2];
			IntPtr objectPointer3 = leafNode3.ObjectPointer;
			Module1.eaa(Module1.efb(calcTablePieceArticleDicount), (H_DbId*)objectPointer3.ToPointer());
			LeafNode leafNode4 = (LeafNode)topNode.Children[3];
			IntPtr objectPointer4 = leafNode4.ObjectPointer;
			*Module1.efc(calcTablePieceArticleDicount) = *(double*)objectPointer4.ToPointer();
			HN_Price_Mapper priceMapper = new HN_Price_Mapper();
			ICompositeNode icompositeNode = (ICompositeNode)topNode.Children[4];
			priceMapper.GetObject(Module1.efd(calcTablePieceArticleDicount), icompositeNode);
			LeafNode leafNode5 = (LeafNode)topNode.Children[5];
			IntPtr objectPointer5 = leafNode5.ObjectPointer;
			*Module1.efe(calcTablePieceArticleDicount) = *(int*)objectPointer5.ToPointer();
			LeafNode leafNode6 = (LeafNode)topNode.Children[6];
			IntPtr objectPointer6 = leafNode6.ObjectPointer;
			*(int*)Module1.eff(calcTablePieceArticleDicount) = *(int*)objectPointer6.ToPointer();
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;
	public class HN_GapArticleList_Mapper
	{
		public HN_GapArticleList_Mapper()
		{
		}

		/// <summary>
		/// Reinterprets the list as a generic H_List and lets ListToNodes build the nodes, with
		/// H_GapArticle as the element type and "Gap article" as the label.
		/// </summary>
		public unsafe INode[] ToNodes(H_GapArticleList* expr, string key)
		{
		    return Module1.ListToNodes((H_List*)expr, typeof(H_GapArticle), key, "Gap article");
		}
	}
}
namespace HN_Mappers
{
	public class HN_GapArticle_Mapper
	{
		public HN_GapArticle_Mapper()
		{
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;

	public class HN_GapDimension_Mapper
	{
		public HN_GapDimension_Mapper()
		{
		}
		/// <summary>
		/// Builds three leaves holding boxed values from fgh, fgi and fgj with no native address.
		/// Their keys append "HN_GapDimension_Mapper.gap", ".GapMin" and ".GapMax" directly to key.
		/// </summary>
		public unsafe ICompositeNode ToNodes(H_GapDimension* expr, string key)
		{
			LeafNode leafNode = new LeafNode(key + "HN_GapDimension_Mapper.gap", "Gap", (object)Module1.fgh(expr));
			LeafNode leafNode2 = new LeafNode(key + "HN_GapDimension_Mapper.GapMin", "GapMin", (object)Module1.fgi(expr));
			LeafNode leafNode3 = new LeafNode(key + "HN_GapDimension_Mapper.GapMax", "GapMax", (object)Module1.fgj(expr));
			INode[] items = new INode[]
			{
				leafNode,
				leafNode2,
				leafNode3
			};
			return new CompositeNode(key, "Dimension", items);
		}
		/// <summary>
		/// Reads the three leaf values by position and unboxes each as double. A leaf holding any
		/// other boxed type throws InvalidCastException. fgz receives gap, min and max in one call,
		/// in that order.
		/// </summary>
		public unsafe void ToObject(ICompositeNode topNode, H_GapDimension* expr)
		{
			ILeafNode gapNode = (ILeafNode)topNode.Children[0];
			ILeafNode leafNode = (ILeafNode)topNode.Children[1];
			ILeafNode leafNode2 = (ILeafNode)topNode.Children[2];
			Module1.fgz(expr, (double)gapNode.Value, (double)leafNode.Value, (double)leafNode2.Value);
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;

	public class HN_ProfileGroupProperties_Mapper
	{
		public HN_ProfileGroupProperties_Mapper()
		{
		}
		/// <summary>
		/// Returns five nodes: optimization type, criterion, print, saw and a "Profiles on stock"
		/// composite. Print and saw build their IntPtr from gtz and gub's return values themselves,
		/// not from an address. The stock composite starts empty and gets four leaves appended.
		/// </summary>
		public unsafe INode[] GetComposite(H_ProfileGroupProperties* profileGroup, string parentKey)
		{
			IntPtr typePointer = new IntPtr(Module1.guz(profileGroup));
			int optimizationType = *(int*)Module1.guz(profileGroup);
			IntPtr criteriaPointer = new IntPtr(Module1.gva(profileGroup));
			int optimizationCriteria = *(int*)Module1.gva(profileGroup);
			IntPtr printPointer = new IntPtr(Module1.gtz(profileGroup));
			bool print = Module1.gtz(profileGroup) != 0;
			string printText;
			if (print)
			{
				printText = "True";
			}
			else
			{
				printText = "False";
			}
			IntPtr sawPointer = new IntPtr(Module1.gub(profileGroup));
			bool saw = Module1.gub(profileGroup) != 0;
			string sawText;
			if (saw)
			{
				sawText = "True";
			}
			else
			{
				sawText = "False";
			}
			INode[] stockChildren = new INode[0];
			LeafNode typeNode = new LeafNode(parentKey + "TypeOfOptimization", "Type of optimization", optimizationType.ToString(), typePointer);
			LeafNode criterionNode = new LeafNode(parentKey + "CriterionOfOptimization", "Criterion of optimization", optimizationCriteria.ToString(), criteriaPointer);
			LeafNode printNode = new LeafNode(parentKey + "Print", "Print", printText, printPointer);
			LeafNode sawNode = new LeafNode(parentKey + "Saw", "Saw", sawText, sawPointer);
			ICompositeNode stockNode = new CompositeNode(parentKey + "ProfilesOnStock", "Profiles on stock", stockChildren);
			H_ProfileGroupStock* profileGroupStock = Module1.gud(profileGroup);
			IntPtr useStockPointer = new IntPtr(Module1.hap(profileGroupStock));
			string useStockText;
			if (Module1.efn(Module1.hap(profileGroupStock)) != 0)
			{
				useStockText = "True";
			}
			else
			{
				useStockText = "False";
			}
			stockNode.Children.Add(new LeafNode(parentKey + "UseStock", "Use stock", useStockText, useStockPointer));
			IntPtr surfaceFinishPointer = new IntPtr(Module1.haq(profileGroupStock));
			string surfaceFinishText;
			if (Module1.efn(Module1.haq(profileGroupStock)) != 0)
			{
				surfaceFinishText = "True";
			}
			else
			{
				surfaceFinishText = "False";
			}
			stockNode.Children.Add(new LeafNode(parentKey + "ConsiderSurfaceFinish", "Consider surface finish", surfaceFinishText, surfaceFinishPointer));
			IntPtr recordRestsPointer = new IntPtr(Module1.har(profileGroupStock));
			string recordRestsText;
			if (Module1.efn(Module1.har(profileGroupStock)) != 0)
			{
				recordRestsText = "True";
			}
			else
			{
				recordRestsText = "False";
			}
			stockNode.Children.Add(new LeafNode(parentKey + "RecordRests", "Record rests", recordRestsText, recordRestsPointer));
			IntPtr minimumRestLengthPointer = new IntPtr(Module1.has(profileGroupStock));
			string minimumRestLengthText;
			// The minimum rest length leaf shows only "True" for nonzero and "False" for zero. Its
			// pointer still addresses the full int, and GetObject copies that whole int.
			if (*(int*)Module1.has(profileGroupStock) != 0)
			{
				minimumRestLengthText = "True";
			}
			else
			{
				minimumRestLengthText = "False";
			}
			stockNode.Children.Add(new LeafNode(parentKey + "MinimumRestLength", "Minimum rest length", minimumRestLengthText, minimumRestLengthPointer));
			INode[] nodes = new INode[]
			{
				typeNode,
				criterionNode,
				printNode,
				sawNode,
				stockNode
			};
			return nodes;
		}
		/// <summary>
		/// Mirrors GetComposite's order. The ints for type and criterion are copied through leaf
		/// addresses. The print and saw leaves carry the value itself in ObjectPointer, which
		/// ToInt32 hands to gua and guc. The stock composite's three flags go through edw and its
		/// last int is copied directly.
		/// </summary>
		public unsafe void GetObject(H_ProfileGroupProperties* profileGroup, ICompositeNode topNode)
		{
			LeafNode leafNode = (LeafNode)topNode.Children[0];
			IntPtr objectPointer = leafNode.ObjectPointer;
			*(int*)Module1.guz(profileGroup) = *(int*)objectPointer.ToPointer();
			LeafNode leafNode2 = (LeafNode)topNode.Children[1];
			IntPtr objectPointer2 = leafNode2.ObjectPointer;
			*(int*)Module1.gva(profileGroup) = *(int*)objectPointer2.ToPointer();
			LeafNode leafNode3 = (LeafNode)topNode.Children[2];
			IntPtr objectPointer3 = leafNode3.ObjectPointer;
			Module1.gua(profileGroup, objectPointer3.ToInt32());
			LeafNode leafNode4 = (LeafNode)topNode.Children[3];
			IntPtr objectPointer4 = leafNode4.ObjectPointer;
			Module1.guc(profileGroup, objectPointer4.ToInt32());
			ICompositeNode compositeNode = (ICompositeNode)topNode.Children[4];
			H_ProfileGroupStock* profileGroupStock = Module1.gud(profileGroup);
			LeafNode leafNode5 = (LeafNode)compositeNode.Children[0];
			IntPtr objectPointer5 = leafNode5.ObjectPointer;
			Module1.edw(Module1.hap(profileGroupStock), (H_Bool*)objectPointer5.ToPointer());
			LeafNode leafNode6 = (LeafNode)compositeNode.Children[1];
			IntPtr objectPointer6 = leafNode6.ObjectPointer;
			Module1.edw(Module1.haq(profileGroupStock), (H_Bool*)objectPointer6.ToPointer());
			LeafNode leafNode7 = (LeafNode)compositeNode.Children[2];
			IntPtr objectPointer7 = leafNode7.ObjectPointer;
			Module1.edw(Module1.har(profileGroupStock), (H_Bool*)objectPointer7.ToPointer());
			LeafNode leafNode8 = (LeafNode)compositeNode.Children[3];
			IntPtr objectPointer8 = leafNode8.ObjectPointer;
			*(int*)Module1.has(profileGroupStock) = *(int*)objectPointer8.ToPointer();
		}
	}
}
namespace HN_Mappers
{
	public class HN_SurchargeLevelList_Mapper
	{
		public HN_SurchargeLevelList_Mapper()
		{
		}
	}
}
namespace HN_Mappers
{
	public class HN_SurfacePrice_Mapper
	{
		public HN_SurfacePrice_Mapper()
		{
		}
	}
}
namespace HN_Mappers
{
	using HMerge.Base;
	public class HN_ValueExpression_Mapper
	{
		public HN_ValueExpression_Mapper()
		{
		}

		/// <summary>
		/// The base that every value expression shares: its formula, as a leaf that keeps the native string's
		/// address.
		/// </summary>
		public static unsafe INode[] GetComposite(H_ValueExpression* expr, string key)
		{
		    H_String* formula = H_String.FromExpression(expr);
		    INode[] index = new INode[1];
		    // The displayed text is a managed copy of the buffer. ObjectPointer keeps the
		    // H_String's address so GetObject can assign from it later.
		    index[0] = new LeafNode(key + ".expression", "Expression", new string(H_String.Buffer(formula)), new IntPtr(formula));
		    return index;
		}

		/// <summary>
		/// Assigns the formula that the ".expression" leaf points to.
		/// </summary>
		public static unsafe void GetObject(ICompositeNode node, H_ValueExpression* expr)
		{
		    // The source leaf is found by FindNode with ".expression" rather than by position.
		    H_String.Assign(H_String.FromExpression(expr), (H_String*)node.FindNode(".expression").ObjectPointer.ToPointer());
		}
	}
}
namespace msclr.interop
{
	/// <summary>
	/// Holds a single static flag that starts true.
	/// </summary>
	internal class context_node_base
	{
		public context_node_base()
		{
		}

		public static bool _Needs_Context = true;
	}
	/// <summary>
	/// Owns objects registered in _clean_up_list and disposes them when it is disposed.
	/// </summary>
	internal class marshal_context : IDisposable
	{
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		public marshal_context()
		{
		}
		/// <summary>
		/// Disposes each IDisposable entry in list order and skips any other entries; an empty list
		/// does nothing. The list is not cleared afterwards, so a second Dispose disposes the same
		/// entries again.
		/// </summary>
		private void ReleaseAll()
		{
			LinkedList<object>.Enumerator enumerator = _clean_up_list.GetEnumerator();
			if (enumerator.MoveNext())
			{
				while (true)
				{
					IDisposable disposable = enumerator.Current as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
					if (!enumerator.MoveNext())
					{
						break;
					}
				}
			}
		}
		/// <summary>
		/// With disposing false nothing is released.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseAll();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public class ContextNode
		{
			public ContextNode()
			{
			}
		}
	}
	/// <summary>
	/// Holds a native character pointer that is released through dwp.
	/// </summary>
	internal class NativeStringContextNode : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		private unsafe void ReleasePointer()
		{
			Module1.dwp((void*)this._ptr);
		}
		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Module1.dwp((void*)this._ptr);
			}
			else
			{
				this.ReleasePointer();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
