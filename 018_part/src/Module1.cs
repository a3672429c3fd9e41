/*
 * Holds process- and domain-level state for a module that mixes native and managed code, together
 * with many small helpers that work directly on native container memory. The container helpers
 * treat vectors, lists and hash tables of Edge, Point, Node and Triangle pointers as raw 8-byte
 * words. A vector or list keeps its first element or node address in its first word, an iterator
 * is a single address that moves in 8-byte steps, and list and hash nodes hold their value 16
 * bytes in. RotateTrianglePair and NextFlipPoint use the three-letter triangle helpers to rewire
 * two neighbouring triangles, and throw Poly2Tri.UnsupportedTriangulationCaseException for cases
 * they cannot handle. Loading and unloading share a GCHandle that carries the current failure
 * message, a domain counter, a reference-counted lock object and encoded exit-list pointers.
 * LanguageSupportConstruct must run before LanguageSupportInitialize or any GcHandle call, and
 * LanguageSupportDestroy frees the handle.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using f;
using p2t;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static value at one address for its whole lifetime, so
	/// native code can hold a pointer to it. ResetFirstProgressState puts it back to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State firstProgressState;

	/// <summary>
	/// Cleared by ResetStartupFlag; nothing else in this class writes it.
	/// </summary>
	[FixedAddressValueType]
	internal static bool startupFlag;

	/// <summary>
	/// Returned to NotStarted by ResetSecondProgressState.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State secondProgressState;

	/// <summary>
	/// Returned to NotStarted by ResetThirdProgressState.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State thirdProgressState;

	/// <summary>
	/// Acts as a once-only latch for DomainUnload. The first caller swaps it from 0 to 1 with
	/// Interlocked.Exchange and does the unload work. Every later caller sees 1 and does nothing
	/// until ResetUninitialized clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitialized;

	/// <summary>
	/// DomainUnload does nothing while this is zero. ResetInitialized sets it back to zero.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;

	/// <summary>
	/// Returned to NotStarted by ResetFourthProgressState.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State fourthProgressState;

	/// <summary>
	/// Capacity of the per-domain exit list, counted in 8-byte function-pointer slots.
	/// _initatexit_app_domain sets it to 32 for a 256-byte block, because 256 / 8 = 32.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the per-domain exit list. It holds the value returned by EncodePointer rather than
	/// the raw address, so it must go through DecodePointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// End marker of the per-domain exit list. _initatexit_app_domain sets it equal to the begin
	/// pointer, which marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Counts outstanding lock references. AddLockReference resets it to 0 when it creates a new
	/// lock object and then increments it. ReleaseLockReference and RemoveLockReference call bsc
	/// when it drops to exactly zero.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// A GCHandle stored as a raw pointer, with null meaning no handle. GetLockHandle rebuilds a
	/// GCHandle from it, and SetLockObject and AddLockReference clear it before calling bsa.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// The Windows API pair EncodePointer and DecodePointer transform a pointer value and restore
	/// it. The exit-list pointers are kept in encoded form, so code that reads them needs
	/// DecodePointer first.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer"), SecurityCritical, SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* Ptr);

	/// <summary>
	/// Imported from the C runtime by name. It takes no arguments and returns a pointer value.
	/// </summary>
	[DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null"), SuppressUnmanagedCodeSecurity, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* _encoded_null();

	/// <summary>
	/// Used by _initatexit_m and _initatexit_app_domain to store the freshly allocated exit-list
	/// block in encoded form.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer"), SecurityCritical, SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* EncodePointer(void* Ptr);

	/// <summary>
	/// MethodImplOptions.Unmanaged marks the body as native code inside this image rather than a
	/// DLL import. Every argument is a raw pointer, so the caller must keep the buffers allocated
	/// and in place for the duration of the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void affine_multiply(float* matrix, float* input, float* output, int count);

	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void affine_multiply_vpnt(float* matrix, float* input, float* offset, float* output, int count);

	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void homogene_multiply(float* matrix, float* input, float* output, int count);

	/// <summary>
	/// The native body receives separate vertex, index and float buffers plus four integer output
	/// buffers, together with vertex and triangle counts. Each buffer must stay valid for the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void split_triangles(Vect3F* vertices, int* indices, int* sides, float* values, int* firstOut, int* secondOut, int* thirdOut, int* fourthOut, int vertexCount, int triangleCount);

	/// <summary>
	/// Two overloads with the same parameter shape, one for double and one for float buffers. The
	/// compiler chooses between them by the pointer types of the arguments.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void scale_obb(double* data, int* indices, int* counts, double* center, double* axes, double* extents, int count);

	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void scale_obb(float* data, int* indices, int* counts, float* center, float* axes, float* extents, int count);

	/// <summary>
	/// These msvcp100 imports set SetLastError, so the marshaller saves the thread's last Win32
	/// error after each call, where Marshal.GetLastWin32Error can read it.
	/// </summary>
	[DllImport("msvcp100.dll", EntryPoint = "NativeContainerBase", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void NativeContainerBase(std._Container_base0* container);

	[DllImport("msvcp100.dll", EntryPoint = "NativeFacetIncref", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void NativeFacetIncref(std.locale.facet* facet);

	/// <summary>
	/// The native bool result is marshalled as one byte (U1). Any non-zero byte becomes true.
	/// </summary>
	[DllImport("msvcp100.dll", EntryPoint = "NativeIosFlag", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool NativeIosFlag(std.ios_base* stream);

	[DllImport("msvcp100.dll", EntryPoint = "NativeIosState", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int NativeIosState(std.ios_base* stream);

	[DllImport("msvcp100.dll", EntryPoint = "NativeIosWidth", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe long NativeIosWidth(std.ios_base* stream);

	/// <summary>
	/// Binds to the same entry point as the one-argument overload above and passes an extra width
	/// value. C# picks the overload by argument count.
	/// </summary>
	[DllImport("msvcp100.dll", EntryPoint = "NativeIosWidth", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe long NativeIosWidth(std.ios_base* stream, long width);

	/// <summary>
	/// The bool argument is marshalled as a single byte, matching the U1 attribute used on the bool
	/// returns elsewhere in this class.
	/// </summary>
	[DllImport("msvcp100.dll", EntryPoint = "NativeStreamSetState", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void NativeStreamSetState(std.cv* stream, int state, [MarshalAs(UnmanagedType.U1)] bool reraise);

	[DllImport("msvcp100.dll", EntryPoint = "NativeStreamBuffer", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.cn* NativeStreamBuffer(std.cv* stream);

	[DllImport("msvcp100.dll", EntryPoint = "NativeStreamWriteDouble", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.cd* NativeStreamWriteDouble(std.cd* stream, double value);

	[DllImport("msvcp100.dll", EntryPoint = "NativeStreamFlush", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.cd* NativeStreamFlush(std.cd* stream);

	[DllImport("msvcp100.dll", EntryPoint = "NativeBufferPutChar", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int NativeBufferPutChar(std.cn* buffer, sbyte value);

	[DllImport("msvcp100.dll", EntryPoint = "NativeStreamFill", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte NativeStreamFill(std.cv* stream);

	[DllImport("msvcp100.dll", EntryPoint = "NativeStreamTie", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.cd* NativeStreamTie(std.cv* stream);

	[DllImport("msvcp100.dll", EntryPoint = "NativeStreamOsfx", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void NativeStreamOsfx(std.cd* stream);

	/// <summary>
	/// Passes a pointer to signed bytes and a 64-bit count, and returns a 64-bit count from the
	/// native side.
	/// </summary>
	[DllImport("msvcp100.dll", EntryPoint = "NativeBufferPutN", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe long NativeBufferPutN(std.cn* buffer, sbyte* text, long count);

	[DllImport("msvcr100.dll", EntryPoint = "new", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* @new(ulong size);

	[DllImport("msvcr100.dll", EntryPoint = "__CxxQueryExceptionSize", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("msvcr100.dll", EntryPoint = "__CxxDetectRethrow", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

	[DllImport("msvcr100.dll", EntryPoint = "_CxxThrowException", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	[DllImport("msvcr100.dll", EntryPoint = "__CxxUnregisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* storage, int rethrow);

	/// <summary>
	/// Releases memory obtained through the native new. The two-argument delete overload further
	/// down is a different, empty method.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "delete", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void delete(void* memory);

	[DllImport("msvcr100.dll", EntryPoint = "__CxxExceptionFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buffer);

	[DllImport("msvcr100.dll", EntryPoint = "NativeRethrowCleanup", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void NativeRethrowCleanup(void* exceptionObject);

	[DllImport("msvcr100.dll", EntryPoint = "__CxxRegisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	/// <summary>
	/// Used by ExceptionPtrAssign to copy one exception-pointer object into another.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "__ExceptionPtrCopy", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void __ExceptionPtrCopy(void* target, void* source);

	/// <summary>
	/// Returns a one-byte bool from the native library.
	/// </summary>
	[DllImport("msvcp100.dll", EntryPoint = "NativeUncaughtException", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool NativeUncaughtException();

	[DllImport("msvcp100.dll", EntryPoint = "NativeThrowMessage", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void NativeThrowMessage(sbyte* message);

	/// <summary>
	/// Two overloads bind the same export. One copies from another std.exception, the other takes a
	/// pointer to a message pointer.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "NativeExceptionCopy", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.exception* NativeExceptionCopy(std.exception* self, std.exception* other);

	[DllImport("msvcr100.dll", EntryPoint = "NativeExceptionCopy", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.exception* NativeExceptionCopy(std.exception* self, sbyte** message);

	/// <summary>
	/// Used by RuntimeErrorDestroy, SystemErrorDestroy and IosFailureDestroy, each of which treats
	/// its object as a std.exception at the same address.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "NativeExceptionDestroy", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void NativeExceptionDestroy(std.exception* self);

	/// <summary>
	/// The C runtime memmove copies count bytes and gives correct results even when the source and
	/// destination ranges overlap.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* memmove(void* destination, void* source, ulong count);

	/// <summary>
	/// The C runtime ldiv returns quotient and remainder together. For example, 17 and 5 give
	/// quotient 3 and remainder 2. A zero denominator is not checked here.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "ldiv", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern _ldiv_t ldiv(int numerator, int denominator);

	/// <summary>
	/// A native body working on a Vect4 vertex buffer, an index buffer, double values and four
	/// integer output buffers, sized by vertex and triangle counts.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void split_aligned_triangles(Vect4* vertices, int* indices, double* values, int* firstOut, int* secondOut, int* thirdOut, int* fourthOut, int vertexCount, int triangleCount);

	/// <summary>
	/// A native body that writes into caller-supplied covariance and mean buffers, which must be
	/// large enough for its output.
	/// </summary>
	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void calc_covariance_mean(Vect4* vertices, int* indices, double* covariance, double* mean, int count);

	/// <summary>
	/// A block from _aligned_malloc must be released with _aligned_free below, not with delete,
	/// because the C runtime tracks aligned blocks separately.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "_aligned_malloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* _aligned_malloc(ulong size, ulong alignment);

	[DllImport("msvcr100.dll", EntryPoint = "_aligned_free", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _aligned_free(void* memory);

	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("msvcr100.dll", EntryPoint = "_amsg_exit", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _amsg_exit(int errorCode);

	[SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// The Windows Sleep call suspends the current thread for the given number of milliseconds.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "Sleep", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint milliseconds);

	/// <summary>
	/// The C runtime _cexit runs the registered exit processing without ending the process.
	/// DefaultDomainExit calls it.
	/// </summary>
	[DllImport("msvcr100.dll", EntryPoint = "_cexit", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	[DllImport("msvcr100.dll", EntryPoint = "__FrameUnwindFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[DllImport("msvcr100.dll", EntryPoint = "terminate", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();

	/// <summary>
	/// Has no fields to set, so construction does nothing.
	/// </summary>
	internal static unsafe void BoolStructInit(std._Bool_struct* self)
	{
	}

	/// <summary>
	/// Copies through the native __ExceptionPtrCopy and returns self, which lets assignments chain
	/// the way C++ operator= does.
	/// </summary>
	[SpecialName]
	internal static unsafe std._Exception_ptr* ExceptionPtrAssign(std._Exception_ptr* self, std._Exception_ptr* other)
	{
		Module1.__ExceptionPtrCopy(self, other);
		return self;
	}

	/// <summary>
	/// Allocates nothing: it ignores size and returns where unchanged. The object is then built in
	/// memory the caller already owns.
	/// </summary>
	internal static unsafe void* @new(ulong size, void* where)
	{
		return where;
	}

	internal static unsafe void delete(void* memory, void* where)
	{
	}

	/// <summary>
	/// Compares the two int values the pointers refer to, not the pointers themselves.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IntEquals(int* left, int* right)
	{
		return *left == *right;
	}

	/// <summary>
	/// -1 is returned as the index value meaning "no valid index".
	/// </summary>
	internal static int InvalidIndex()
	{
		return -1;
	}

	internal static unsafe void IteratorBase0Adopt(std._Iterator_base0* iterator, void* parent)
	{
	}

	/// <summary>
	/// Copies the first 8-byte word of parent into the first word of the iterator. When parent is
	/// null the iterator keeps whatever it held before.
	/// </summary>
	internal static unsafe void IteratorBase12Adopt(std._Iterator_base12* iterator, std._Container_base12* parent)
	{
		if (parent != null)
		{
			long proxy = *(long*)parent;
			*(long*)iterator = proxy;
		}
	}

	/// <summary>
	/// No state is copied; it only returns self so chained assignment works.
	/// </summary>
	[SpecialName]
	internal static unsafe std.bt* BtAssign(std.bt* self, std.bt* other)
	{
		return self;
	}

	/// <summary>
	/// Destroys the object as a std.exception at the same address through the native destructor.
	/// The two helpers that follow do the same for their types.
	/// </summary>
	internal static unsafe void RuntimeErrorDestroy(std.runtime_error* self)
	{
		Module1.NativeExceptionDestroy((std.exception*)self);
	}

	/// <summary>
	/// Copies the facet pointer held in other's first word into self, then adds a reference to that
	/// facet, so both locale objects count as holders of it.
	/// </summary>
	[SpecialName]
	internal static unsafe std.locale* LocaleAssign(std.locale* self, std.locale* other)
	{
		long facet = *(long*)other;
		*(long*)self = facet;
		Module1.NativeFacetIncref((std.locale.facet*)facet);
		return self;
	}

	internal static unsafe void SystemErrorDestroy(std.system_error* self)
	{
		Module1.NativeExceptionDestroy((std.exception*)self);
	}

	internal static unsafe void IosFailureDestroy(std.ios_base.failure* self)
	{
		Module1.NativeExceptionDestroy((std.exception*)self);
	}

	[SpecialName]
	internal static unsafe std.de* DeAssign(std.de* self, std.de* other)
	{
		return self;
	}

	/// <summary>
	/// The first word of a vector is the address of its first slot. That address becomes the begin
	/// iterator written into result, and result is returned.
	/// </summary>
	internal static unsafe std.ay* EdgeVectorBegin(std.ck* vector, std.ay* result)
	{
		long first = *(long*)vector;
		*(long*)result = first;
		return result;
	}

	internal static unsafe void DjDestroy(std.dj* self)
	{
	}

	[SpecialName]
	internal static unsafe std.dg* EdgeAllocatorAssign(std.dg* self, std.dg* other)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe std.dm* DmAssign(std.dm* self, std.dm* other)
	{
		return self;
	}

	/// <summary>
	/// 2305843009213693951 equals ulong.MaxValue / 8 (2^61 − 1). A count up to this value times 8
	/// bytes per pointer still fits in 64 bits.
	/// </summary>
	internal static unsafe ulong EdgeVectorMaxSize(std.ck* vector)
	{
		return 2305843009213693951UL;
	}

	/// <summary>
	/// Left empty because the elements are raw Edge pointers and need no per-element destruction.
	/// </summary>
	internal static unsafe void EdgeVectorDestroyRange(std.ck* vector, Edge** first, Edge** last)
	{
	}

	/// <summary>
	/// The count is not used; the whole block goes back through the native delete in one call.
	/// </summary>
	internal static unsafe void EdgeAllocatorDeallocate(std.dg* allocator, Edge** ptr, ulong count)
	{
		Module1.delete((void*)ptr);
	}

	/// <summary>
	/// Stores the slot address as the iterator's only word. The vector argument does not take part.
	/// </summary>
	internal static unsafe std.ay* EdgeIteratorInit(std.ay* iterator, Edge** value, std._Container_base0* vector)
	{
		*(long*)iterator = (long)value;
		return iterator;
	}

	internal static unsafe ulong EdgeAllocatorMaxSize(std.dg* allocator)
	{
		return 2305843009213693951UL;
	}

	/// <summary>
	/// Copies the 8-byte pointer from src into dest, and only when dest is not null. The
	/// constructed flag becomes true only after the copy. If an exception escapes first, the
	/// finally block calls the placement delete, which frees nothing. Every construct helper below
	/// follows this same shape.
	/// </summary>
	internal static unsafe void EdgeAllocatorConstruct(std.dg* allocator, Edge** dest, Edge** src)
	{
		void* placement = (void*)dest;
		Edge** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	/// <summary>
	/// Empty, because destroying a range of raw pointers needs no work.
	/// </summary>
	internal static unsafe void EdgeDestroyRange(Edge** first, Edge** last, std.dg* allocator)
	{
	}

	/// <summary>
	/// Same guarded 8-byte copy as EdgeAllocatorConstruct, writing value's pointer into ptr when
	/// ptr is not null.
	/// </summary>
	internal static unsafe void EdgeAllocatorConstructValue(std.dg* allocator, Edge** ptr, Edge** value)
	{
		void* placement = (void*)ptr;
		Edge** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	/// <summary>
	/// The default _Nonscalar_ptr_iterator_tag carries no data. It only selects which avl overload
	/// performs the copy, and avl's return value is passed back.
	/// </summary>
	internal static unsafe Edge** EdgeUninitializedCopy(std.ay first, std.ay last, Edge** dest, std.dg* allocator)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return Module1.avl(first, last, dest, allocator, tag);
	}

	/// <summary>
	/// Returns its argument unchanged. The forward, move and checked helpers that follow work the
	/// same way for their own types.
	/// </summary>
	internal static unsafe Edge** EdgeForward(Edge** value)
	{
		return value;
	}

	/// <summary>
	/// Returns an empty scalar tag, which selects the tag-taking EdgeDestroyRange overload below.
	/// That overload is empty as well.
	/// </summary>
	internal static unsafe std._Scalar_ptr_iterator_tag EdgePtrCategory(Edge** first, Edge** last)
	{
		std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void EdgeDestroyRange(Edge** first, Edge** last, std.dg* allocator, std._Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Same guarded copy as the allocator construct helpers, without an allocator argument.
	/// </summary>
	internal static unsafe void EdgeConstruct(Edge** ptr, Edge** value)
	{
		void* placement = (void*)ptr;
		Edge** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	/// <summary>
	/// Returns an empty non-scalar tag that is used only to choose an overload.
	/// </summary>
	internal static unsafe std._Nonscalar_ptr_iterator_tag EdgeIteratorCategory(std.ay* iterator, Edge*** ptr)
	{
		std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// The iterator's single word is the slot address, so dereferencing it gives the Edge** slot
	/// directly.
	/// </summary>
	internal static unsafe Edge** EdgeIteratorDeref(std.ay* iterator)
	{
		return (Edge**)*(long*)iterator;
	}

	/// <summary>
	/// Moves the iterator forward by one 8-byte pointer slot. An iterator at byte offset 16 moves
	/// to 24.
	/// </summary>
	internal static unsafe std.ay* EdgeIteratorIncrement(std.ay* iterator)
	{
		long next = *(long*)iterator + 8L;
		*(long*)iterator = next;
		return iterator;
	}

	/// <summary>
	/// Two iterators are equal exactly when they hold the same slot address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EdgeIteratorNotEqual(std.ay* iterator, std.ay* other)
	{
		return *(long*)iterator != *(long*)other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EdgeIteratorEqual(std.ay* iterator, std.ay* other)
	{
		return *(long*)iterator == *(long*)other;
	}

	/// <summary>
	/// Empty; no compatibility check is made between the two iterators.
	/// </summary>
	internal static unsafe void EdgeIteratorCompat(std.ay* iterator, std.ay* other)
	{
	}

	internal static unsafe void EdgeAllocatorDestroy(std.dg* allocator, Edge** dest)
	{
	}

	internal static unsafe void EdgeAllocatorDestroyAt(std.dg* allocator, Edge** ptr)
	{
	}

	internal static unsafe void EdgeDestroy(Edge** ptr)
	{
	}

	/// <summary>
	/// Empty, so AdvancingFrontDeletingDestructor has nothing to release before its optional
	/// delete.
	/// </summary>
	internal static unsafe void AdvancingFrontDestroy(AdvancingFront* front)
	{
	}

	/// <summary>
	/// Reads the first 8-byte word of the CDT object and passes that value, together with point, to
	/// bcq.
	/// </summary>
	internal static unsafe void CdtAddPoint(CDT* cdt, Point* point)
	{
		long num = *(long*)cdt;
		Module1.bcq(num, point);
	}

	/// <summary>
	/// Runs bdd on the context first. Only when bit 0 of flags is set does it then free the memory.
	/// Flags 1 destroys and frees; flags 0 only destroys. The returned pointer is context either
	/// way, so after freeing it must not be dereferenced.
	/// </summary>
	internal static unsafe void* SweepContextDeletingDestructor(SweepContext* context, uint flags)
	{
		Module1.bdd(context);
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)context);
		}
		void* result = (void*)context;
		return result;
	}

	/// <summary>
	/// Same two-step shape as the context destructor: bao first, then delete only when bit 0 of
	/// flags is set.
	/// </summary>
	internal static unsafe void* SweepDeletingDestructor(Sweep* sweep, uint flags)
	{
		Module1.bao(sweep);
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)sweep);
		}
		void* result = (void*)sweep;
		return result;
	}

	internal static unsafe void FpDestroy(std.fp* self)
	{
	}

	/// <summary>
	/// The list's first word holds the address of its head node, and that node is released through
	/// the native delete.
	/// </summary>
	internal static unsafe void ListDestroyHead(std.fq* list)
	{
		Module1.delete((void*)(*(long*)list));
	}

	/// <summary>
	/// Copies the vector's first-slot address into result to form the begin iterator.
	/// </summary>
	internal static unsafe std.fg* PointVectorBegin(std.fh* vector, std.fg* result)
	{
		long first = *(long*)vector;
		*(long*)result = first;
		return result;
	}

	internal static unsafe void FrDestroy(std.fr* self)
	{
	}

	[SpecialName]
	internal static unsafe std.fl* PointAllocatorAssign(std.fl* self, std.fl* other)
	{
		return self;
	}

	internal static unsafe void FsDestroy(std.fs* self)
	{
	}

	/// <summary>
	/// Returns self without copying anything; the allocators here carry no state.
	/// </summary>
	internal static unsafe std.fn* NodeAllocatorAssign(std.fn* self)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe std.fn* NodeAllocatorAssign(std.fn* self, std.fn* other)
	{
		return self;
	}

	internal static unsafe void TriangleVectorDestroyRange(std.fi* vector, Triangle** first, Triangle** last)
	{
	}

	/// <summary>
	/// The count is not used; the triangle slot block is freed in one delete.
	/// </summary>
	internal static unsafe void TriangleAllocatorDeallocate(std.ft* allocator, Triangle** ptr, ulong count)
	{
		Module1.delete((void*)ptr);
	}

	/// <summary>
	/// Frees a single list node regardless of count.
	/// </summary>
	internal static unsafe void TriangleListNodeDeallocate(std.fw* allocator, std.fx._Node* ptr, ulong count)
	{
		Module1.delete((void*)ptr);
	}

	/// <summary>
	/// Same limit as the edge vector: ulong.MaxValue / 8, so the byte size of 8-byte slots cannot
	/// overflow.
	/// </summary>
	internal static unsafe ulong PointVectorMaxSize(std.fh* vector)
	{
		return 2305843009213693951UL;
	}

	internal static unsafe void PointVectorDestroyRange(std.fh* vector, Point** first, Point** last)
	{
	}

	internal static unsafe void PointAllocatorDeallocate(std.fl* allocator, Point** ptr, ulong count)
	{
		Module1.delete((void*)ptr);
	}

	internal static unsafe void NodeVectorDestroyRange(std.fk* vector, Node** first, Node** last)
	{
	}

	internal static unsafe void NodeAllocatorDeallocate(std.fn* allocator, Node** ptr, ulong count)
	{
		Module1.delete((void*)ptr);
	}

	internal static unsafe std.fg* PointIteratorInit(std.fg* iterator, Point** value, std._Container_base0* vector)
	{
		*(long*)iterator = (long)value;
		return iterator;
	}

	/// <summary>
	/// The node's first word is its link to the next node, so the node address itself serves as the
	/// address of that link.
	/// </summary>
	internal static unsafe std.fx._Node** TriangleListNextNode(std.fx._Node* node)
	{
		return (std.fx._Node**)node;
	}

	internal static unsafe ulong PointAllocatorMaxSize(std.fl* allocator)
	{
		return 2305843009213693951UL;
	}

	internal static unsafe void TriangleDestroyRange(Triangle** first, Triangle** last, std.ft* allocator)
	{
	}

	internal static unsafe void TriangleListNodeDestroy(std.fw* allocator, std.fx._Node* dest)
	{
	}

	internal static unsafe void PointDestroyRange(Point** first, Point** last, std.fl* allocator)
	{
	}

	internal static unsafe void NodeDestroyRange(Node** first, Node** last, std.fn* allocator)
	{
	}

	internal static unsafe void TriangleListNodeDestroyAt(std.fw* allocator, std.fx._Node* ptr)
	{
	}

	/// <summary>
	/// Chooses the ayh overload with an empty non-scalar tag and returns its result.
	/// </summary>
	internal static unsafe Point** PointUninitializedCopy(std.fg first, std.fg last, Point** dest, std.fl* allocator)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return Module1.ayh(first, last, dest, allocator, tag);
	}

	internal static unsafe std._Scalar_ptr_iterator_tag TrianglePtrCategory(Triangle** first, Triangle** last)
	{
		std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void TriangleDestroyRange(Triangle** first, Triangle** last, std.ft* allocator, std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe std._Scalar_ptr_iterator_tag PointPtrCategory(Point** first, Point** last)
	{
		std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void PointDestroyRange(Point** first, Point** last, std.fl* allocator, std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe std._Scalar_ptr_iterator_tag NodePtrCategory(Node** first, Node** last)
	{
		std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void NodeDestroyRange(Node** first, Node** last, std.fn* allocator, std._Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe void ListNodeDestroy(std.fx._Node* ptr)
	{
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag PointIteratorCategory(std.fg* iterator, Point*** ptr)
	{
		std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Returns the slot address held in the iterator's single word.
	/// </summary>
	internal static unsafe Point** PointIteratorDeref(std.fg* iterator)
	{
		return (Point**)*(long*)iterator;
	}

	/// <summary>
	/// Moves forward by one 8-byte slot.
	/// </summary>
	internal static unsafe std.fg* PointIteratorIncrement(std.fg* iterator)
	{
		long next = *(long*)iterator + 8L;
		*(long*)iterator = next;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PointIteratorNotEqual(std.fg* iterator, std.fg* other)
	{
		return *(long*)iterator != *(long*)other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PointIteratorEqual(std.fg* iterator, std.fg* other)
	{
		return *(long*)iterator == *(long*)other;
	}

	internal static unsafe void PointIteratorCompat(std.fg* iterator, std.fg* other)
	{
	}

	/// <summary>
	/// Guarded 8-byte copy of a Point pointer, with the same finally-block handling as
	/// EdgeAllocatorConstruct.
	/// </summary>
	internal static unsafe void PointAllocatorConstruct(std.fl* allocator, Point** dest, Point** src)
	{
		void* placement = (void*)dest;
		Point** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	internal static unsafe void PointAllocatorDestroy(std.fl* allocator, Point** dest)
	{
	}

	/// <summary>
	/// Same guarded copy into ptr when ptr is not null.
	/// </summary>
	internal static unsafe void PointAllocatorConstructValue(std.fl* allocator, Point** ptr, Point** value)
	{
		void* placement = (void*)ptr;
		Point** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	internal static unsafe void PointAllocatorDestroyAt(std.fl* allocator, Point** ptr)
	{
	}

	internal static unsafe Point** PointForward(Point** value)
	{
		return value;
	}

	/// <summary>
	/// Same guarded copy, without an allocator argument.
	/// </summary>
	internal static unsafe void PointConstruct(Point** ptr, Point** value)
	{
		void* placement = (void*)ptr;
		Point** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	internal static unsafe void PointDestroy(Point** ptr)
	{
	}

	/// <summary>
	/// The front's first word is read as the address of its head Node.
	/// </summary>
	internal static unsafe Node* AdvancingFrontHead(AdvancingFront* front)
	{
		return (Node*)*(long*)front;
	}

	/// <summary>
	/// Saves context in the guard's first word before calling bcn. MethodGuardLeave later passes
	/// that saved value to bco, so the guard must stay untouched between the two calls, and each
	/// Enter needs exactly one Leave.
	/// </summary>
	internal static unsafe MethodGuard* MethodGuardEnter(MethodGuard* guard, SweepContext* context)
	{
		*(long*)guard = (long)context;
		Module1.bcn(context);
		return guard;
	}

	/// <summary>
	/// Uses the context address saved by MethodGuardEnter, not a fresh argument.
	/// </summary>
	internal static unsafe void MethodGuardLeave(MethodGuard* guard)
	{
		long savedContext = *(long*)guard;
		Module1.bco(savedContext);
	}

	/// <summary>
	/// Any null pointer becomes Poly2Tri.UnsupportedTriangulationCaseException; any non-null
	/// pointer passes silently.
	/// </summary>
	internal static unsafe void ThrowIfUnsupported(void* ptr)
	{
		if (ptr == null)
		{
			throw new Poly2Tri.UnsupportedTriangulationCaseException();
		}
	}

	/// <summary>
	/// Every neighbour and flag on both triangles is read before the first atk call, so the values
	/// describe the pair as it was before atk changes it. Each triangle's constraint and edge flags
	/// then move crosswise as the calls below show, ath runs on both, every non-null neighbour is
	/// reattached with ate, and the last ate joins the two triangles.
	/// </summary>
	internal static unsafe void RotateTrianglePair(Sweep* sweep, Triangle* triangle, Point* point, Triangle* opposite, Point* oppositePoint)
	{
		Triangle* triangleNeighborA = Module1.atr(triangle, point);
		Triangle* triangleNeighborB = Module1.atq(triangle, point);
		Triangle* oppositeNeighborA = Module1.atr(opposite, oppositePoint);
		Triangle* oppositeNeighborB = Module1.atq(opposite, oppositePoint);
		bool triangleEdgeA = Module1.ats(triangle, point);
		bool triangleEdgeB = Module1.att(triangle, point);
		bool oppositeEdgeA = Module1.ats(opposite, oppositePoint);
		bool oppositeEdgeB = Module1.att(opposite, oppositePoint);
		bool triangleConstraintA = Module1.atw(triangle, point);
		bool triangleConstraintB = Module1.atx(triangle, point);
		bool oppositeConstraintA = Module1.atw(opposite, oppositePoint);
		bool oppositeConstraintB = Module1.atx(opposite, oppositePoint);
		// The triangle is updated with point and oppositePoint, and the opposite triangle with the
		// same two points in reverse order.
		Module1.atk(triangle, point, oppositePoint);
		Module1.atk(opposite, oppositePoint, point);
		// The A flags go to the triangle on the far side: triangle's A constraint goes to opposite
		// at point, and opposite's A constraint goes to triangle at oppositePoint. The B flags
		// stay on the triangle they came from.
		Module1.aty(opposite, point, triangleConstraintA);
		Module1.atz(triangle, point, triangleConstraintB);
		Module1.aty(triangle, oppositePoint, oppositeConstraintA);
		Module1.atz(opposite, oppositePoint, oppositeConstraintB);
		// Edge flags follow the same crosswise pattern as the constraint flags above.
		Module1.atu(opposite, point, triangleEdgeA);
		Module1.atv(triangle, point, triangleEdgeB);
		Module1.atu(triangle, oppositePoint, oppositeEdgeA);
		Module1.atv(opposite, oppositePoint, oppositeEdgeB);
		Module1.ath(triangle);
		Module1.ath(opposite);
		// Null neighbours are skipped, so ate is never called with a null neighbour. The same
		// holds for the three checks below.
		if (triangleNeighborA != null)
		{
			Module1.ate(opposite, triangleNeighborA);
		}
		if (triangleNeighborB != null)
		{
			Module1.ate(triangle, triangleNeighborB);
		}
		if (oppositeNeighborA != null)
		{
			Module1.ate(triangle, oppositeNeighborA);
		}
		if (oppositeNeighborB != null)
		{
			Module1.ate(opposite, oppositeNeighborB);
		}
		// Joins the two rewired triangles as neighbours of each other after the outer neighbours
		// are in place.
		Module1.ate(triangle, opposite);
	}

	/// <summary>
	/// Orientation is tested for edgeEnd, oppositePoint and edgeStart, in that order. CW gives
	/// atp's point of opposite and CCW gives ato's. Any other result, such as collinear, throws
	/// Poly2Tri.UnsupportedTriangulationCaseException, so the method never returns for those cases.
	/// </summary>
	internal static unsafe Point* NextFlipPoint(Sweep* sweep, Point* edgeStart, Point* edgeEnd, Triangle* opposite, Point* oppositePoint)
	{
		Orientation orientation = Module1.azb(edgeEnd, oppositePoint, edgeStart);
		Point* result;
		if (orientation == Orientation.CW)
		{
			result = Module1.atp(opposite, oppositePoint);
			return result;
		}
		if (orientation != Orientation.CCW)
		{
			throw new Poly2Tri.UnsupportedTriangulationCaseException();
		}
		result = Module1.ato(opposite, oppositePoint);
		return result;
	}

	/// <summary>
	/// Slot address = first-slot address + position × 8. Position 3 gives the slot 24 bytes past
	/// the start. Nothing checks position against the element count, so the caller must keep it in
	/// range.
	/// </summary>
	internal static unsafe Node** NodeVectorAt(std.fk* vector, ulong position)
	{
		ulong offset = position * 8UL;
		return (Node**)((long)offset + *(long*)vector);
	}

	/// <summary>
	/// Same base-plus-position×8 arithmetic for Edge slots.
	/// </summary>
	internal static unsafe Edge** EdgeVectorAt(std.ck* vector, ulong position)
	{
		ulong offset = position * 8UL;
		return (Edge**)((long)offset + *(long*)vector);
	}

	internal static unsafe std.fy* NodeVectorBegin(std.fk* vector, std.fy* result)
	{
		long first = *(long*)vector;
		*(long*)result = first;
		return result;
	}

	internal static unsafe void NodeVectorOrphanRange(std.fk* vector, Node** first, Node** last)
	{
	}

	/// <summary>
	/// ulong.MaxValue / 8, the same limit used for the other pointer vectors.
	/// </summary>
	internal static unsafe ulong NodeVectorMaxSize(std.fk* vector)
	{
		return 2305843009213693951UL;
	}

	internal static unsafe std.fy* NodeIteratorInit(std.fy* iterator, Node** value, std._Container_base0* vector)
	{
		*(long*)iterator = (long)value;
		return iterator;
	}

	internal static unsafe ulong NodeAllocatorMaxSize(std.fn* allocator)
	{
		return 2305843009213693951UL;
	}

	internal static unsafe Node** NodeMove(Node** value)
	{
		return value;
	}

	/// <summary>
	/// Guarded copy like NodeAllocatorConstruct. Here the placement delete receives dest and
	/// target, which hold the same address.
	/// </summary>
	internal static unsafe void NodeAllocatorConstructMoved(std.fn* allocator, Node** dest, Node** src)
	{
		Node** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)dest, (void*)target);
			}
		}
	}

	/// <summary>
	/// Same guarded copy and finally-block handling as the edge allocator construct.
	/// </summary>
	internal static unsafe void NodeAllocatorConstruct(std.fn* allocator, Node** dest, Node** src)
	{
		void* placement = (void*)dest;
		Node** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	internal static unsafe void NodeAllocatorConstructValue(std.fn* allocator, Node** ptr, Node** value)
	{
		void* placement = (void*)ptr;
		Node** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	/// <summary>
	/// Chooses the bbv overload with an empty non-scalar tag and returns its result.
	/// </summary>
	internal static unsafe Node** NodeUninitializedCopy(std.fy first, std.fy last, Node** dest, std.fn* allocator)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return Module1.bbv(first, last, dest, allocator, tag);
	}

	internal static unsafe Node** NodeForward(Node** value)
	{
		return value;
	}

	/// <summary>
	/// Guarded copy; the placement delete in finally gets the slot address twice.
	/// </summary>
	internal static unsafe void NodeAllocatorConstructForwarded(std.fn* allocator, Node** ptr, Node** value)
	{
		Node** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, (void*)ptr);
			}
		}
	}

	internal static unsafe Node** NodeForwardArg(Node** value)
	{
		return value;
	}

	internal static unsafe void NodeConstruct(Node** ptr, Node** value)
	{
		void* placement = (void*)ptr;
		Node** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag NodeIteratorCategory(std.fy* iterator, Node*** ptr)
	{
		std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Always returns null, whatever value it is given.
	/// </summary>
	internal static unsafe Node** NodeNullPtr(Node** value)
	{
		return null;
	}

	internal static unsafe Node** NodeIteratorDeref(std.fy* iterator)
	{
		return (Node**)*(long*)iterator;
	}

	/// <summary>
	/// Moves forward by one 8-byte slot.
	/// </summary>
	internal static unsafe std.fy* NodeIteratorIncrement(std.fy* iterator)
	{
		long next = *(long*)iterator + 8L;
		*(long*)iterator = next;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NodeIteratorNotEqual(std.fy* iterator, std.fy* other)
	{
		return *(long*)iterator != *(long*)other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NodeIteratorEqual(std.fy* iterator, std.fy* other)
	{
		return *(long*)iterator == *(long*)other;
	}

	internal static unsafe void NodeIteratorCompat(std.fy* iterator, std.fy* other)
	{
	}

	internal static unsafe void NodeAllocatorDestroy(std.fn* allocator, Node** dest)
	{
	}

	internal static unsafe void NodeAllocatorDestroyAt(std.fn* allocator, Node** ptr)
	{
	}

	internal static unsafe void NodeDestroy(Node** ptr)
	{
	}

	/// <summary>
	/// Releases the node's memory through the native delete.
	/// </summary>
	internal static unsafe void SweepContextDeleteNode(SweepContext* context, Node* node)
	{
		Module1.delete((void*)node);
	}

	/// <summary>
	/// Runs the empty AdvancingFrontDestroy, then frees the object only when bit 0 of flags is set.
	/// The returned pointer is the original address in both cases.
	/// </summary>
	internal static unsafe void* AdvancingFrontDeletingDestructor(AdvancingFront* front, uint flags)
	{
		Module1.AdvancingFrontDestroy(front);
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)front);
		}
		void* result = (void*)front;
		return result;
	}

	/// <summary>
	/// The list's first word is its head node address, and that address becomes the begin iterator.
	/// </summary>
	internal static unsafe std.gc* TriangleListBegin(std.fj* list, std.gc* result)
	{
		long first = *(long*)list;
		*(long*)result = first;
		return result;
	}

	internal static unsafe std.fz* PointVectorBegin(std.fh* vector, std.fz* result)
	{
		long first = *(long*)vector;
		*(long*)result = first;
		return result;
	}

	internal static unsafe Point** PointVectorAt(std.fh* vector, ulong position)
	{
		ulong offset = position * 8UL;
		return (Point**)((long)offset + *(long*)vector);
	}

	/// <summary>
	/// A list iterator holds a node address, and the Triangle* value sits 16 bytes into that node.
	/// </summary>
	internal static unsafe Triangle** TriangleListConstDeref(std.gc* iterator)
	{
		return (Triangle**)(*(long*)iterator + 16L);
	}

	/// <summary>
	/// List iterators compare by the node address they hold.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TriangleListIteratorNotEqual(std.gb* iterator, std.gb* other)
	{
		return *(long*)iterator != *(long*)other;
	}

	internal static unsafe void EdgeVectorOrphanRange(std.ck* vector, Edge** first, Edge** last)
	{
	}

	internal static unsafe std.dg* EdgeAllocatorAssign(std.dg* self)
	{
		return self;
	}

	internal static unsafe std.ga* TriangleVectorBegin(std.fi* vector, std.ga* result)
	{
		long first = *(long*)vector;
		*(long*)result = first;
		return result;
	}

	internal static unsafe void TriangleVectorOrphanRange(std.fi* vector, Triangle** first, Triangle** last)
	{
	}

	internal static unsafe std.ft* TriangleAllocatorAssign(std.ft* self)
	{
		return self;
	}

	[SpecialName]
	internal static unsafe std.ft* TriangleAllocatorAssign(std.ft* self, std.ft* other)
	{
		return self;
	}

	internal static unsafe std.gb* TriangleListBegin(std.fj* list, std.gb* result)
	{
		long first = *(long*)list;
		*(long*)result = first;
		return result;
	}

	internal static unsafe void PointVectorOrphanRange(std.fh* vector, Point** first, Point** last)
	{
	}

	internal static unsafe std.fl* PointAllocatorAssign(std.fl* self)
	{
		return self;
	}

	internal static unsafe std.fz* PointConstIteratorInit(std.fz* iterator, Point** value, std._Container_base0* vector)
	{
		*(long*)iterator = (long)value;
		return iterator;
	}

	internal static unsafe std.gc* TriangleListConstIteratorInit(std.gc* iterator, std.fx._Node* node, std.fq* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	/// <summary>
	/// Same 16-byte value offset as the const dereference above.
	/// </summary>
	internal static unsafe Triangle** TriangleListDeref(std.gb* iterator)
	{
		return (Triangle**)(*(long*)iterator + 16L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TriangleListIteratorEqual(std.gb* iterator, std.gb* other)
	{
		return *(long*)iterator == *(long*)other;
	}

	internal static unsafe ulong TriangleVectorMaxSize(std.fi* vector)
	{
		return 2305843009213693951UL;
	}

	/// <summary>
	/// Returns list untouched; no fields are set here.
	/// </summary>
	internal static unsafe std.fx* TriangleListConstruct(std.fx* list, std.ft* allocator)
	{
		return list;
	}

	internal static unsafe std.gb* TriangleListIteratorInit(std.gb* iterator, std.fx._Node* node, std.fq* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	/// <summary>
	/// Returns the node address stored in the iterator.
	/// </summary>
	internal static unsafe std.fx._Node* TriangleListUncheckedNode(std.gd* iterator)
	{
		return (std.fx._Node*)*(long*)iterator;
	}

	internal static unsafe std.ga* TriangleIteratorInit(std.ga* iterator, Triangle** value, std._Container_base0* vector)
	{
		*(long*)iterator = (long)value;
		return iterator;
	}

	internal static unsafe ulong TriangleAllocatorMaxSize(std.ft* allocator)
	{
		return 2305843009213693951UL;
	}

	/// <summary>
	/// The list uses the same limit as the pointer vectors: ulong.MaxValue / 8.
	/// </summary>
	internal static unsafe ulong TriangleListMaxSize(std.fj* list)
	{
		return 2305843009213693951UL;
	}

	internal static unsafe std.gd* TriangleListUncheckedInit(std.gd* iterator, std.fx._Node* node, std.fq* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	internal static unsafe Edge** EdgeMove(Edge** value)
	{
		return value;
	}

	internal static unsafe Edge** EdgeForwardArg(Edge** value)
	{
		return value;
	}

	/// <summary>
	/// Guarded copy that moves an Edge pointer. The source keeps its value, since a raw pointer has
	/// nothing to give up.
	/// </summary>
	internal static unsafe void EdgeAllocatorConstructMoved(std.dg* allocator, Edge** dest, Edge** src)
	{
		Edge** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)dest, (void*)target);
			}
		}
	}

	internal static unsafe Edge** EdgeMoveValue(Edge** value)
	{
		return value;
	}

	/// <summary>
	/// Same guarded copy as EdgeAllocatorConstructMoved.
	/// </summary>
	internal static unsafe void EdgeAllocatorConstructMovedValue(std.dg* allocator, Edge** dest, Edge** src)
	{
		Edge** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)dest, (void*)target);
			}
		}
	}

	internal static unsafe Triangle** TriangleMove(Triangle** value)
	{
		return value;
	}

	internal static unsafe Triangle** TriangleForwardArg(Triangle** value)
	{
		return value;
	}

	/// <summary>
	/// Guarded copy of a Triangle pointer into dest when dest is not null.
	/// </summary>
	internal static unsafe void TriangleAllocatorConstructMoved(std.ft* allocator, Triangle** dest, Triangle** src)
	{
		Triangle** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)dest, (void*)target);
			}
		}
	}

	/// <summary>
	/// An empty forward_iterator_tag chooses the bgw overload that performs the insertion.
	/// </summary>
	internal static unsafe void TriangleListInsertRange(std.fj* list, std.gb where, std.gb first, std.gb last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		Module1.bgw(list, where, first, last, tag);
	}

	internal static unsafe Point** PointMove(Point** value)
	{
		return value;
	}

	/// <summary>
	/// Guarded copy of a Point pointer, with the usual finally-block cleanup.
	/// </summary>
	internal static unsafe void PointAllocatorConstructMoved(std.fl* allocator, Point** dest, Point** src)
	{
		Point** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)dest, (void*)target);
			}
		}
	}

	/// <summary>
	/// Same guarded copy for Triangle slots, with the placement delete on failure.
	/// </summary>
	internal static unsafe void TriangleAllocatorConstruct(std.ft* allocator, Triangle** dest, Triangle** src)
	{
		void* placement = (void*)dest;
		Triangle** target = dest;
		bool constructed = false;
		try
		{
			if (dest != null)
			{
				long value = *(long*)src;
				*(long*)dest = value;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	internal static unsafe std.fw* TriangleListNodeAllocatorInit(std.fw* self, std.ft* other)
	{
		return self;
	}

	/// <summary>
	/// Same guarded copy, used when the value comes in through a forwarding call.
	/// </summary>
	internal static unsafe void EdgeAllocatorConstructForwarded(std.dg* allocator, Edge** ptr, Edge** value)
	{
		void* placement = (void*)ptr;
		Edge** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	/// <summary>
	/// Same guarded copy for Triangle slots.
	/// </summary>
	internal static unsafe void TriangleAllocatorConstructValue(std.ft* allocator, Triangle** ptr, Triangle** value)
	{
		void* placement = (void*)ptr;
		Triangle** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	/// <summary>
	/// Same guarded copy for Triangle slots through a forwarding call.
	/// </summary>
	internal static unsafe void TriangleAllocatorConstructForwarded(std.ft* allocator, Triangle** ptr, Triangle** value)
	{
		void* placement = (void*)ptr;
		Triangle** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	/// <summary>
	/// Element distance = (address difference) &gt;&gt; 3, because each slot is 8 bytes. Offsets 40
	/// and 16 give 24 &gt;&gt; 3 = 3. The arithmetic shift keeps the sign, so the reverse order
	/// gives −3.
	/// </summary>
	internal static unsafe long PointIteratorDifference(std.fz* iterator, std.fg* other)
	{
		long position = *(long*)iterator;
		return position - *(long*)other >> 3;
	}

	internal static unsafe long PointIteratorDifference(std.fg* iterator, std.fg* other)
	{
		long position = *(long*)iterator;
		return position - *(long*)other >> 3;
	}

	internal static unsafe Edge** EdgeForwardValue(Edge** value)
	{
		return value;
	}

	/// <summary>
	/// Guarded copy; on failure both placement delete arguments are the slot address.
	/// </summary>
	internal static unsafe void EdgeAllocatorConstructArg(std.dg* allocator, Edge** ptr, Edge** value)
	{
		Edge** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)ptr, (void*)target);
			}
		}
	}

	/// <summary>
	/// Chooses the bho overload with an empty non-scalar tag.
	/// </summary>
	internal static unsafe Triangle** TriangleUninitializedCopy(std.ga first, std.ga last, Triangle** dest, std.ft* allocator)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return Module1.bho(first, last, dest, allocator, tag);
	}

	/// <summary>
	/// Returns the caller-supplied tag pointer untouched.
	/// </summary>
	internal static unsafe std.bidirectional_iterator_tag* TriangleListIteratorCategory(std.bidirectional_iterator_tag* tag, std.gb* iterator)
	{
		return tag;
	}

	internal static unsafe Point** PointForwardArg(Point** value)
	{
		return value;
	}

	/// <summary>
	/// Guarded copy of a Point pointer into ptr when ptr is not null.
	/// </summary>
	internal static unsafe void PointAllocatorConstructForwarded(std.fl* allocator, Point** ptr, Point** value)
	{
		Point** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)ptr, (void*)target);
			}
		}
	}

	internal static unsafe Triangle** TriangleForward(Triangle** value)
	{
		return value;
	}

	/// <summary>
	/// Same guarded copy, without an allocator argument.
	/// </summary>
	internal static unsafe void TriangleConstruct(Triangle** ptr, Triangle** value)
	{
		void* placement = (void*)ptr;
		Triangle** target = ptr;
		bool constructed = false;
		try
		{
			if (ptr != null)
			{
				long item = *(long*)value;
				*(long*)ptr = item;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)target, placement);
			}
		}
	}

	internal static unsafe Point** PointConstIteratorDeref(std.fz* iterator)
	{
		return (Point**)*(long*)iterator;
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag TriangleIteratorCategory(std.ga* iterator, Triangle*** ptr)
	{
		std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Returns null whatever its argument; the Triangle and Point versions below do the same.
	/// </summary>
	internal static unsafe Edge** EdgeNullPtr(Edge** value)
	{
		return null;
	}

	internal static unsafe Triangle** TriangleNullPtr(Triangle** value)
	{
		return null;
	}

	internal static unsafe Point** PointNullPtr(Point** value)
	{
		return null;
	}

	internal static unsafe Triangle** TriangleIteratorDeref(std.ga* iterator)
	{
		return (Triangle**)*(long*)iterator;
	}

	/// <summary>
	/// Moves forward by one 8-byte slot.
	/// </summary>
	internal static unsafe std.ga* TriangleIteratorIncrement(std.ga* iterator)
	{
		long next = *(long*)iterator + 8L;
		*(long*)iterator = next;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TriangleIteratorNotEqual(std.ga* iterator, std.ga* other)
	{
		return *(long*)iterator != *(long*)other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TriangleIteratorEqual(std.ga* iterator, std.ga* other)
	{
		return *(long*)iterator == *(long*)other;
	}

	internal static unsafe void TriangleIteratorCompat(std.ga* iterator, std.ga* other)
	{
	}

	/// <summary>
	/// Swaps the two 8-byte pointer values through a temporary. The Point objects themselves are
	/// not touched.
	/// </summary>
	internal static unsafe void PointSwap(Point** left, Point** right)
	{
		long saved = *(long*)left;
		*(long*)left = *(long*)right;
		*(long*)right = saved;
	}

	internal static unsafe Point** PointMoveSource(Point** source)
	{
		return source;
	}

	/// <summary>
	/// Always returns null.
	/// </summary>
	internal static unsafe long* PointDifferenceNullPtr(Point** value)
	{
		return null;
	}

	internal static unsafe void TriangleAllocatorDestroy(std.ft* allocator, Triangle** dest)
	{
	}

	internal static unsafe void TriangleAllocatorDestroyAt(std.ft* allocator, Triangle** ptr)
	{
	}

	/// <summary>
	/// Same three-step swap of the two stored pointers.
	/// </summary>
	internal static unsafe void PointIterSwap(Point** left, Point** right)
	{
		long saved = *(long*)left;
		*(long*)left = *(long*)right;
		*(long*)right = saved;
	}

	internal static unsafe Point*** PointIteratorForward(Point*** value)
	{
		return value;
	}

	internal static unsafe Point** PointForwardRef(Point** value)
	{
		return value;
	}

	internal static unsafe void TriangleDestroy(Triangle** ptr)
	{
	}

	/// <summary>
	/// Treats the table as the gk type and hands it to bjf.
	/// </summary>
	internal static unsafe void HashDestroy(std.tr1.gg* table)
	{
		Module1.bjf((std.gk*)table);
	}

	/// <summary>
	/// Runs awg first, then frees the object only when bit 0 of flags is set. The result is always
	/// the original address.
	/// </summary>
	internal static unsafe void* CdtDeletingDestructor(CDT* cdt, uint flags)
	{
		Module1.awg(cdt);
		if ((flags & 1U) != 0U)
		{
			Module1.delete((void*)cdt);
		}
		void* result = (void*)cdt;
		return result;
	}

	/// <summary>
	/// Slot address = first-slot address + position × 8. The caller must keep position in range.
	/// </summary>
	internal static unsafe Triangle** TriangleVectorAt(std.fi* vector, ulong position)
	{
		ulong offset = position * 8UL;
		return (Triangle**)((long)offset + *(long*)vector);
	}

	internal static unsafe std.gm* HashAllocatorAssign(std.gm* self)
	{
		return self;
	}

	internal static unsafe std.gl* HashTraitsInit(std.gl* self)
	{
		return self;
	}

	/// <summary>
	/// The hash iterator holds a node address, and the stored value starts 16 bytes into that node.
	/// </summary>
	internal static unsafe std.gs* HashIteratorDeref(std.gi* iterator)
	{
		return (std.gs*)(*(long*)iterator + 16L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HashListIteratorEqual(std.gj* iterator, std.gj* other)
	{
		return *(long*)iterator == *(long*)other;
	}

	/// <summary>
	/// Keys are compared by pointer value, so two different Point objects with the same coordinates
	/// count as different keys.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HashKeysDiffer(std.gl* traits, Point** firstKey, Point** secondKey)
	{
		return *(long*)firstKey != *(long*)secondKey;
	}

	/// <summary>
	/// The list's first word is the head node address, and it becomes the begin iterator.
	/// </summary>
	internal static unsafe std.gi* HashListBegin(std.gq* list, std.gi* result)
	{
		long first = *(long*)list;
		*(long*)result = first;
		return result;
	}

	/// <summary>
	/// Frees the node whose address is stored in the list's first word.
	/// </summary>
	internal static unsafe void HashListDestroyHead(std.gv* list)
	{
		Module1.delete((void*)(*(long*)list));
	}

	internal static unsafe void GyDestroy(std.gy* self)
	{
	}

	internal static unsafe std.gs* HashListDeref(std.gj* iterator)
	{
		return (std.gs*)(*(long*)iterator + 16L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HashListIteratorNotEqual(std.gj* iterator, std.gj* other)
	{
		return *(long*)iterator != *(long*)other;
	}

	[SpecialName]
	internal static unsafe std.gm* HashAllocatorAssign(std.gm* self, std.gm* other)
	{
		return self;
	}

	/// <summary>
	/// Passes the key's pointer value to bla, so the hash depends on the Point's address rather
	/// than its contents.
	/// </summary>
	internal static unsafe ulong HashKeyValue(std.gl* traits, Point** key)
	{
		return Module1.bla((std.he*)traits, *(long*)key);
	}

	/// <summary>
	/// Point identity: equal only when both slots hold the same address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PointKeysEqual(std.hb* comparer, Point** left, Point** right)
	{
		return *(long*)left == *(long*)right;
	}

	internal static unsafe void HashNodeDeallocate(std.hd* allocator, std.hc._Node* ptr, ulong count)
	{
		Module1.delete((void*)ptr);
	}

	/// <summary>
	/// Forwards count and value unchanged to blg.
	/// </summary>
	internal static unsafe void BucketVectorAssign(std.gr* vector, ulong count, std.gi* value)
	{
		Module1.blg(vector, count, value);
	}

	internal static unsafe void BucketVectorDestroyRange(std.gr* vector, std.gi* first, std.gi* last)
	{
	}

	[SpecialName]
	internal static unsafe std.gw* BucketAllocatorAssign(std.gw* self, std.gw* other)
	{
		return self;
	}

	internal static unsafe void BucketAllocatorDeallocate(std.gw* allocator, std.gi* ptr, ulong count)
	{
		Module1.delete((void*)ptr);
	}

	/// <summary>
	/// Moves by offset × 8 bytes. Offset 2 moves 16 bytes forward, and a negative offset moves
	/// backward.
	/// </summary>
	internal static unsafe std.fz* PointConstIteratorAdvance(std.fz* iterator, long offset)
	{
		long next = *(long*)iterator + offset * 8L;
		*(long*)iterator = next;
		return iterator;
	}

	internal static unsafe std.gi* HashIteratorInit(std.gi* iterator, std.hc._Node* node, std.gv* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	/// <summary>
	/// The node's first word is its next link, so the node address doubles as the address of that
	/// link.
	/// </summary>
	internal static unsafe std.hc._Node** HashListNextNode(std.hc._Node* node)
	{
		return (std.hc._Node**)node;
	}

	internal static unsafe std.hc* HashListConstruct(std.hc* list, std.gm* allocator)
	{
		return list;
	}

	/// <summary>
	/// Each bucket entry is 8 bytes, so position 4 lies 32 bytes past the first entry. Position is
	/// not range-checked.
	/// </summary>
	internal static unsafe std.gi* BucketVectorAt(std.gr* vector, ulong position)
	{
		ulong offset = position * 8UL;
		return (std.gi*)((long)offset + *(long*)vector);
	}

	/// <summary>
	/// Same offset × 8 movement as the const version.
	/// </summary>
	internal static unsafe std.fg* PointIteratorAdvance(std.fg* iterator, long offset)
	{
		long next = *(long*)iterator + offset * 8L;
		*(long*)iterator = next;
		return iterator;
	}

	internal static unsafe std.gj* HashListIteratorInit(std.gj* iterator, std.hc._Node* node, std.gv* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	internal static unsafe std.hf* BucketVectorBegin(std.gr* vector, std.hf* result)
	{
		long first = *(long*)vector;
		*(long*)result = first;
		return result;
	}

	/// <summary>
	/// Forwards the position, count and value to blp.
	/// </summary>
	internal static unsafe void BucketVectorInsert(std.gr* vector, std.gh where, ulong count, std.gi* value)
	{
		Module1.blp(vector, where, count, value);
	}

	internal static unsafe std.hg* HashListUncheckedInit(std.hg* iterator, std.hc._Node* node, std.gv* list)
	{
		*(long*)iterator = (long)node;
		return iterator;
	}

	internal static unsafe std.hf* BucketConstIteratorInit(std.hf* iterator, std.gi* value, std._Container_base0* vector)
	{
		*(long*)iterator = (long)value;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BucketIteratorNotEqual(std.gh* iterator, std.gh* other)
	{
		return *(long*)iterator != *(long*)other;
	}

	/// <summary>
	/// ulong.MaxValue / 8, so count × 8 bytes of bucket entries fits in 64 bits.
	/// </summary>
	internal static unsafe ulong BucketVectorMaxSize(std.gr* vector)
	{
		return 2305843009213693951UL;
	}

	internal static unsafe void BucketVectorOrphanRange(std.gr* vector, std.gi* first, std.gi* last)
	{
	}

	internal static unsafe std.gh* BucketIteratorInit(std.gh* iterator, std.gi* value, std._Container_base0* vector)
	{
		*(long*)iterator = (long)value;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BucketIteratorEqual(std.gh* iterator, std.gh* other)
	{
		return *(long*)iterator == *(long*)other;
	}

	internal static unsafe ulong BucketAllocatorMaxSize(std.gw* allocator)
	{
		return 2305843009213693951UL;
	}

	internal static unsafe void BucketIteratorCompat(std.gh* iterator, std.gh* other)
	{
	}

	internal static unsafe void PointVectorInsertRange(std.fh* vector, std.fg where, std.fz first, std.fz last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		Module1.bnv(vector, where, first, last, tag);
	}

	internal static unsafe Point** PointForwardValue(Point** value)
	{
		return value;
	}

	internal static unsafe std.gw* BucketAllocatorInit(std.gw* self, std.gm* other)
	{
		return self;
	}

	/// <summary>
	/// The key occupies the first word of the stored value, so the value address is also the key
	/// address.
	/// </summary>
	internal static unsafe Point** HashValueKey(std.gs* value)
	{
		return (Point**)value;
	}

	internal static unsafe int* IntForward(int* value)
	{
		return value;
	}

	internal static unsafe void HashNodeDestroy(std.hd* allocator, std.hc._Node* dest)
	{
	}

	internal static unsafe void BucketDestroyRange(std.gi* first, std.gi* last, std.gw* allocator)
	{
	}

	internal static unsafe std.hd* HashNodeAllocatorInit(std.hd* self, std.gm* other)
	{
		return self;
	}

	internal static unsafe std.gi* BucketMove(std.gi* value)
	{
		return value;
	}

	internal static unsafe std.gi* BucketMoveValue(std.gi* value)
	{
		return value;
	}

	/// <summary>
	/// Chooses the bog overload with a zero argument and an empty non-scalar tag.
	/// </summary>
	internal static unsafe void BucketUninitializedFill(std.gi* first, ulong count, std.gi* value, std.gw* allocator)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		Module1.bog(first, count, value, allocator, 0L, tag);
	}

	internal static unsafe void HashNodeDestroyAt(std.hd* allocator, std.hc._Node* ptr)
	{
	}

	internal static unsafe std.hc._Node* HashListUncheckedNode(std.hg* iterator)
	{
		return (std.hc._Node*)*(long*)iterator;
	}

	/// <summary>
	/// 1152921504606846975 equals ulong.MaxValue / 16 (2^60 − 1), half the limit the pointer
	/// vectors use.
	/// </summary>
	internal static unsafe ulong HashListMaxSize(std.gq* list)
	{
		return 1152921504606846975UL;
	}

	/// <summary>
	/// Same ulong.MaxValue / 16 limit as HashListMaxSize.
	/// </summary>
	internal static unsafe ulong HashAllocatorMaxSize(std.gm* allocator)
	{
		return 1152921504606846975UL;
	}

	internal static unsafe std.random_access_iterator_tag* PointConstIteratorCategory(std.random_access_iterator_tag* tag, std.fz* iterator)
	{
		return tag;
	}

	internal static unsafe std.gt* GtForward(std.gt* value)
	{
		return value;
	}

	internal static unsafe std.gs* GsForward(std.gs* value)
	{
		return value;
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag BucketPtrCategory(std.gi* first, std.gi* last)
	{
		std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void BucketDestroyRange(std.gi* first, std.gi* last, std.gw* allocator, std._Nonscalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Chooses the bor overload with a zero argument and an empty non-scalar tag, and returns its
	/// result.
	/// </summary>
	internal static unsafe std.gi* BucketUninitializedCopy(std.gi* first, std.gi* last, std.gi* dest, std.gw* allocator)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return Module1.bor(first, last, dest, allocator, 0L, tag);
	}

	internal static unsafe std.gi* BucketMoveSource(std.gi* source)
	{
		return source;
	}

	internal static unsafe std.gi* BucketNullPtr(std.gi* value)
	{
		return null;
	}

	internal static unsafe void HashListNodeDestroy(std.hc._Node* ptr)
	{
	}

	internal static unsafe void BucketAllocatorDestroy(std.gw* allocator, std.gi* dest)
	{
	}

	internal static unsafe std.gi* BucketForward(std.gi* value)
	{
		return value;
	}

	internal static unsafe std.gi* BucketForwardArg(std.gi* value)
	{
		return value;
	}

	internal static unsafe bool* BoolForward(bool* value)
	{
		return value;
	}

	internal static unsafe void BucketAllocatorDestroyAt(std.gw* allocator, std.gi* ptr)
	{
	}

	/// <summary>
	/// Chooses the bpl overload with an empty non-scalar tag.
	/// </summary>
	internal static unsafe Point** PointConstUninitializedCopy(std.fz first, std.fz last, Point** dest, std.fl* allocator)
	{
		std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
		return Module1.bpl(first, last, dest, allocator, tag);
	}

	internal static unsafe std.random_access_iterator_tag* PointPtrIteratorCategory(std.random_access_iterator_tag* tag, Point*** ptr)
	{
		return tag;
	}

	/// <summary>
	/// The random-access tag only selects this overload. The call forwards the three positions plus
	/// two zero arguments to bpm.
	/// </summary>
	internal static unsafe void PointRotate(Point** first, Point** middle, Point** last, std.random_access_iterator_tag tag)
	{
		Module1.bpm(first, middle, last, 0L, 0L);
	}

	/// <summary>
	/// Moves the caller's own pointer in place by offset × 8 bytes; nothing is returned.
	/// </summary>
	internal static unsafe void PointPtrAdvance(Point*** where, long offset)
	{
		long next = *(long*)where + offset * 8L;
		*(long*)where = next;
	}

	internal static unsafe std.gi* BucketForwardRef(std.gi* value)
	{
		return value;
	}

	internal static unsafe void BucketDestroy(std.gi* ptr)
	{
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag PointConstIteratorPtrCategory(std.fz* iterator, Point*** ptr)
	{
		std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Same in-place offset × 8 movement, chosen by the random-access tag.
	/// </summary>
	internal static unsafe void PointPtrAdvance(Point*** where, long offset, std.random_access_iterator_tag tag)
	{
		long next = *(long*)where + offset * 8L;
		*(long*)where = next;
	}

	internal static unsafe std.gs* GsForwardValue(std.gs* value)
	{
		return value;
	}

	internal static unsafe std.gi* BucketForwardValue(std.gi* value)
	{
		return value;
	}

	internal static unsafe Point** PointConstIteratorUnwrap(std.fz* iterator)
	{
		return (Point**)*(long*)iterator;
	}

	/// <summary>
	/// Moves forward by one 8-byte slot.
	/// </summary>
	internal static unsafe std.fz* PointConstIteratorIncrement(std.fz* iterator)
	{
		long next = *(long*)iterator + 8L;
		*(long*)iterator = next;
		return iterator;
	}

	internal static unsafe Point** PointUnchecked(Point** value)
	{
		return value;
	}

	internal static unsafe int* IntUnchecked(int* value)
	{
		return value;
	}

	internal static unsafe Point** PointRewrap(Point** value)
	{
		return value;
	}

	internal static unsafe Point** PointChecked(Point** value)
	{
		return value;
	}

	internal static unsafe Vect4F* Vect4FForward(Vect4F* value)
	{
		return value;
	}

	internal static unsafe Vect4* Vect4Forward(Vect4* value)
	{
		return value;
	}

	/// <summary>
	/// uint.MaxValue (4294967295) is the "no reason recorded" value. Any other value, including 0,
	/// counts as set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainReasonSet()
	{
		sbyte nativeValue;
		if (Module1.__native_dllmain_reason != 4294967295U)
		{
			nativeValue = 1;
		}
		else
		{
			nativeValue = 0;
		}
		return nativeValue != 0;
	}

	/// <summary>
	/// True only for reason 1, which is the Windows value for DLL_PROCESS_ATTACH.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsProcessAttach()
	{
		return Module1.__native_dllmain_reason == 1U;
	}

	/// <summary>
	/// True only for reason 0, which is the Windows value for DLL_PROCESS_DETACH.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsProcessDetach()
	{
		return Module1.__native_dllmain_reason == 0U;
	}

	/// <summary>
	/// Same uint.MaxValue "not set" test, applied to the vcclrit reason.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsVcclritReasonSet()
	{
		sbyte nativeValue;
		if (Module1.__native_vcclrit_reason != 4294967295U)
		{
			nativeValue = 1;
		}
		else
		{
			nativeValue = 0;
		}
		return nativeValue != 0;
	}

	/// <summary>
	/// The result is true when no DllMain reason is recorded, or when a vcclrit reason is recorded.
	/// Otherwise it is true only when the DllMain reason is neither 1 nor 0. Reason 2 with no
	/// vcclrit reason gives true; reason 1 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsOutsideLoaderLock()
	{
		sbyte dllMainReasonSet;
		if (Module1.__native_dllmain_reason != 4294967295U)
		{
			dllMainReasonSet = 1;
		}
		else
		{
			dllMainReasonSet = 0;
		}
		if (dllMainReasonSet == 0)
		{
			return true;
		}
		sbyte vcclritReasonSet;
		if (Module1.__native_vcclrit_reason != 4294967295U)
		{
			vcclritReasonSet = 1;
		}
		else
		{
			vcclritReasonSet = 0;
		}
		if (vcclritReasonSet != 0)
		{
			return true;
		}
		sbyte nativeValue;
		if (Module1.__native_dllmain_reason != 1U && Module1.__native_dllmain_reason != 0U)
		{
			nativeValue = 1;
		}
		else
		{
			nativeValue = 0;
		}
		return nativeValue != 0;
	}

	/// <summary>
	/// Reports both the exception that stopped loading and the one raised while cleaning up after
	/// it.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds handler to the shared ModuleUninitializer, which RegisterUnloadEvents uses to attach
	/// DomainUnload.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		// Always returns 0.
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// True in two cases: bqs() holds and aok is false, or bqt() holds, aon is false and the
		// native startup state is still uninitialized.
		return (Module1.bqs() && !Module1.aok) || (Module1.bqt() && !Module1.aon && Module1.__native_startup_state == __enative_startup_state.__uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsStartupComplete()
	{
		return Module1.aom;
	}

	internal static void ResetInitialized()
	{
		Module1.initialized = 0;
	}

	internal static void ResetUninitialized()
	{
		Module1.uninitialized = 0;
	}

	internal static void ResetStartupFlag()
	{
		Module1.startupFlag = false;
	}

	internal static void ResetFirstProgressState()
	{
		Module1.firstProgressState = Progress.State.NotStarted;
	}

	internal static void ResetThirdProgressState()
	{
		Module1.thirdProgressState = Progress.State.NotStarted;
	}

	internal static void ResetFourthProgressState()
	{
		Module1.fourthProgressState = Progress.State.NotStarted;
	}

	internal static void ResetSecondProgressState()
	{
		Module1.secondProgressState = Progress.State.NotStarted;
	}

	[SecurityCritical]
	internal static unsafe void InitializeDefaultDomain(LanguageSupport* support)
	{
		// The message in the handle is what GcHandleGetTarget returns later. A failure caught by
		// LanguageSupportInitialize therefore reports the stage that last stored its message.
		Module1.GcHandleSetTarget((ig*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.bqw();
	}

	[SecurityCritical, DebuggerStepThrough]
	internal static unsafe void RegisterUnloadEvents(LanguageSupport* support)
	{
		// Stores this stage's failure message before registering DomainUnload with the module
		// uninitializer.
		Module1.GcHandleSetTarget((ig*)support, "The C++ module failed to load during registration for the unload events.\n");
		Module1.RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
	}

	[SecurityCritical]
	internal static void InvokeAppExitCallback()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback and clears aok. If aow is set, it runs _cexit, puts the native
	/// startup state back to uninitialized and clears aow, so NeedsInitialization can report true
	/// again. Finally it clears aon and returns 0.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int DefaultDomainExit(void* cookie)
	{
		Module1._exit_callback();
		Module1.aok = false;
		if (Module1.aow)
		{
			Module1._cexit();
			Module1.__native_startup_state = __enative_startup_state.__uninitialized;
			Module1.aow = false;
		}
		Module1.aon = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), PrePrepareMethod, SecurityCritical]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		// Both checks are needed. Nothing happens before initialization, and the exchange lets
		// only the first caller through.
		if (Module1.initialized != 0 && Interlocked.Exchange(ref Module1.uninitialized, 1) == 0)
		{
			// The decrement happens before the callback runs. With aoo going from 2 to 1, only the
			// callback runs; going from 1 to 0, brn also runs afterward.
			bool lastDomain = Interlocked.Decrement(ref Module1.aoo) == 0;
			Module1._app_exit_callback();
			if (lastDomain)
			{
				Module1.brn();
			}
		}
	}

	/// <summary>
	/// Undoes the increment LanguageSupportInitialize made, runs the app exit callback, and calls
	/// brn when this was the last count. If cleanup throws, both exceptions are combined in a
	/// nested module-load exception.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void CleanupOnFailure(LanguageSupport* support, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref Module1.aoo) == 0;
			Module1.InvokeAppExitCallback();
			if (lastDomain)
			{
				Module1.brn();
			}
		}
		catch (Exception nestedException)
		{
			Module1.ThrowNestedModuleLoadException(innerException, nestedException);
		}
	}

	/// <summary>
	/// Allocates a GCHandle with no target and stores it in support's first word. This must happen
	/// before any GcHandleSetTarget, GcHandleGetTarget or GcHandleFree call on the same object.
	/// </summary>
	[SecurityCritical]
	internal static unsafe LanguageSupport* LanguageSupportConstruct(LanguageSupport* support)
	{
		Module1.GcHandleCreate((ig*)support);
		return support;
	}

	[SecurityCritical]
	internal static unsafe void LanguageSupportDestroy(LanguageSupport* support)
	{
		Module1.GcHandleFree((ig*)support);
	}

	/// <summary>
	/// countIncremented limits cleanup to failures that happen after aoo was raised. A failure in
	/// the first GcHandleSetTarget skips CleanupOnFailure. Any failure is rethrown as
	/// ModuleLoadException carrying the message currently held in the handle.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void LanguageSupportInitialize(LanguageSupport* support)
	{
		bool countIncremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Module1.GcHandleSetTarget((ig*)support, "The C++ module failed to load.\n");
			// The empty try with the work in finally makes the increment and the countIncremented assignment
			// run as one step that a thread abort cannot split. A later failure then knows for
			// certain whether the count must be undone.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.aoo);
				countIncremented = true;
			}
			// Everything after the increment runs inside brk. Any exception from it reaches the
			// catch with countIncremented already true.
			Module1.brk(support);
		}
		catch (Exception innerException)
		{
			if (countIncremented)
			{
				Module1.CleanupOnFailure(support, innerException);
			}
			// The handle's message describes the stage that failed, and the original exception is
			// kept as the inner exception.
			throw new ModuleLoadException(Module1.GcHandleGetTarget((ig*)support), innerException);
		}
	}

	[SecuritySafeCritical, DebuggerStepThrough]
	internal static unsafe ig* GcHandleCreate(ig* handle)
	{
		// GCHandle.Alloc(null) creates a normal handle with no target. Its IntPtr form is stored
		// as an 8-byte word.
		IntPtr p = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)p.ToPointer();
		return handle;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe void GcHandleFree(ig* handle)
	{
		// Rebuilds the GCHandle from the stored word and frees it. Zeroing the word afterwards
		// leaves no stale handle value in the object.
		IntPtr storedHandle = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)storedHandle;
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe ig* GcHandleSetTarget(ig* handle, string message)
	{
		// Replaces the handle's target with message. The previous message is no longer referenced
		// through this handle.
		IntPtr storedHandle = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)storedHandle;
		gCHandle.Target = message;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe string GcHandleGetTarget(ig* handle)
	{
		// Returns the current message, or null if none has been stored since GcHandleCreate.
		IntPtr storedHandle = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)storedHandle;
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe ValueType GetLockHandle()
	{
		// A null lockHandle yields null. Otherwise the stored pointer is turned back into a
		// GCHandle and returned boxed as a ValueType.
		if (Module1.lockHandle != null)
		{
			IntPtr p = new IntPtr(Module1.lockHandle);
			return GCHandle.FromIntPtr(p);
		}
		return null;
	}

	/// <summary>
	/// Clears lockHandle before passing the new object to bsa.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe void SetLockObject(object value)
	{
		Module1.lockHandle = null;
		Module1.bsa(value);
	}

	[DebuggerStepThrough, SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockCreated()
	{
		// True whenever bsb() returns a non-null object.
		return Module1.bsb() != null;
	}

	/// <summary>
	/// On first use, or after the lock object is gone, it creates a fresh object and resets the
	/// count to 0. The increment that follows makes the first caller's count 1, and each later call
	/// adds one.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe void AddLockReference()
	{
		if (!Module1.IsLockCreated())
		{
			Module1.lockHandle = null;
			Module1.bsa(new object());
			Module1.lockRefCount = 0;
		}
		Module1.lockRefCount++;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static void ReleaseLockReference()
	{
		// Calls bsc exactly when the count reaches zero. A count that goes below zero never
		// triggers it.
		Module1.lockRefCount--;
		if (Module1.lockRefCount == 0)
		{
			Module1.bsc();
		}
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static void EnterLock()
	{
		// Monitor.Enter blocks until the current thread owns the object. Each call needs a
		// matching ExitLock on the same thread, because Monitor.Exit throws
		// SynchronizationLockException for a thread that does not own the lock.
		Monitor.Enter(Module1.bsb());
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(Module1.bsb());
	}

	[DebuggerStepThrough, SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		// Returns false without touching the monitor only when no lock object exists. Otherwise
		// Monitor.Enter blocks until the lock is acquired, and the result is true.
		bool result = false;
		if (Module1.IsLockCreated())
		{
			Monitor.Enter(Module1.bsb());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough, SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		// Exits only when a lock object exists, and returns whether it did.
		bool result = false;
		if (Module1.IsLockCreated())
		{
			Monitor.Exit(Module1.bsb());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough, SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AddLockReferenceChecked()
	{
		// Adds a reference, creating the lock object if needed, then reports whether a lock object
		// exists afterwards.
		Module1.AddLockReference();
		return Module1.IsLockCreated();
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static void RemoveLockReference()
	{
		// Same decrement-and-release rule as ReleaseLockReference.
		Module1.lockRefCount--;
		if (Module1.lockRefCount == 0)
		{
			Module1.bsc();
		}
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		// The result is 1 only when a lock object exists after adding a reference. Otherwise the
		// exit list is not set up and the result is 0.
		bool flag = true;
		int result = 0;
		if (Module1.AddLockReferenceChecked() == flag)
		{
			// 256 bytes hold 32 function pointers of 8 bytes each, which is why aqv is set to 32.
			IntPtr exitListMemory = Marshal.AllocHGlobal(256);
			Module1.aqw = (delegate*<void>*)Module1.EncodePointer(exitListMemory.ToPointer());
			// Setting the end equal to the encoded begin marks the list as empty.
			Module1.aqx = Module1.aqw;
			Module1.aqv = 32UL;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		// Builds the per-domain list the same way as _initatexit_m, but returns 1 whether or not
		// the lock check passed.
		bool flag = true;
		if (Module1.AddLockReferenceChecked() == flag)
		{
			IntPtr exitListMemory = Marshal.AllocHGlobal(256);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(exitListMemory.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32UL;
		}
		return 1;
	}

	/// <summary>
	/// Resolves the module that defines ThisModule, so tokens are looked up in this module.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer's value is treated as a metadata token: (int)(nint) keeps its low 32 bits. The
	/// token is resolved to a method in this module, and that method's native entry point is
	/// returned as a function pointer.
	/// </summary>
	[DebuggerStepThrough, SecurityCritical]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
