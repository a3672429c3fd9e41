/*
 * Connects native line, polyline and rectangle drawing plugin structures to managed scene plugin
 * objects, and supplies the low-level helpers their native containers and iterators call. A
 * managed plugin is reached through a GCHandle whose value sits in the first 8 bytes of a handle
 * structure. AllocPropertiesHandle or AllocEmptyPropertiesHandle fills that slot, the getters and
 * SetPropertiesPluginHandle read it, and FreePropertiesHandle releases and zeroes it, so freeing
 * must come last. Iterator helpers likewise keep one 64-bit address in their first word and move
 * it in 8-byte steps over arrays of vertex pointers. Many other members return their argument,
 * reinterpret it, or return a constant.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Layouts;
using Native;
using NativeLayouts.Group20;
using NativeLayouts.Group21;
using NativeLayouts.Group22;
using NativeLayouts.Group23;
using NativeLayouts.Group36;
using NativeLayouts.Group37;
using NativeLayouts.Group38;
using NativeLayouts.Group40;
using NativeLayouts.Group41;
using NativeLayouts.Group42;
using NativeLayouts.Group43;

internal partial class Module1
{
    /// <summary>
    /// Returns true for any iterator and comparer without reading either, so every element counts
    /// as a match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorMatch(ClkHandle* iterator, Comparer comparer) => true;

    /// <summary>
    /// Ignores other and leaves self untouched. Returning self lets assignment-style calls chain.
    /// </summary>
    internal static unsafe CnfBlock* CopyAssignCnf(CnfBlock* self, NullableBase* other) => self;

    /// <summary>
    /// Forwards the same object and canvas to InvokeClkOnCanvas, with no check of either pointer.
    /// </summary>
    internal static unsafe void DrawOnCanvasClk(ClkHandle* _Obj, IHGM_Canvas* canvas) => InvokeClkOnCanvas(_Obj, canvas);

    /// <summary>
    /// Returns the pointer unchanged. The pointed-to data is not copied.
    /// </summary>
    internal static unsafe ClkHandle* ReturnClk(ClkHandle* _Arg) => _Arg;

    internal static unsafe NativeRecord125* ReturnCla(NativeRecord125* _Arg) => _Arg;

    /// <summary>
    /// The caller provides the result storage. The same result pointer is returned after the
    /// atwk/atyl calls, so the return value is never a new allocation.
    /// </summary>
    internal static unsafe PackedVectorSet* ProcessScenePoint(DrawingPropertiesEditPluginNative* self, PackedVectorSet* result, Vector3Pack scenePos)
    {
        atyl(atwk((HGM_ScenePlugin*)self), result, scenePos);
        return result;
    }

    [SecuritySafeCritical]
    internal static unsafe ScenePlugins.ScenePlugin GetScenePluginFromHandle(ScenePluginHandle* self)
    {
        // The first 8 bytes hold the GCHandle value. Converting a zeroed slot to GCHandle throws
        // InvalidOperationException. A target of another type makes the cast throw
        // InvalidCastException, and a handle made with a null target yields null.
        IntPtr value = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)value;
        return (ScenePlugins.ScenePlugin)handle.Target;
    }

    internal static unsafe CnzBlock* ResetCnzIterator(CnzBlock* self, void* unused)
    {
        // Treats this block's memory as a CoaBlock and tears it down with DestroyCoa. The second
        // argument is never read.
        DestroyCoa((CoaBlock*)self);
        return self;
    }

    internal static unsafe void ClearCnz(CnzBlock* self)
    {
        // Runs the same teardown as ResetCnzIterator but does not hand the pointer back.
        DestroyCoa((CoaBlock*)self);
    }

    internal static unsafe CnyBlock* ResetCnyIterator(CnyBlock* self, void* unused)
    {
        // Treats this block's memory as a CobBlock and tears it down with DestroyCob. The second
        // argument is never read.
        DestroyCob((CobBlock*)self);
        return self;
    }

    internal static unsafe void ClearCny(CnyBlock* self)
    {
        // Runs the same teardown as ResetCnyIterator without returning the pointer.
        DestroyCob((CobBlock*)self);
    }

    [SecuritySafeCritical]
    internal static unsafe ScenePlugins.DrawingPropertiesEditPlugin GetPropertiesPluginFromHandle(DrawingPropertiesHandle* self)
    {
        // Uses the same slot-to-GCHandle lookup as GetScenePluginFromHandle, but casts the target
        // to DrawingPropertiesEditPlugin. A zeroed slot throws on conversion.
        IntPtr value = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)value;
        return (ScenePlugins.DrawingPropertiesEditPlugin)handle.Target;
    }

    internal static unsafe DrawingPropertiesHandle* SetPropertiesPluginHandle(DrawingPropertiesHandle* self, DrawingPropertiesHandle* r)
    {
        // Retargets self's existing handle instead of copying r's handle value. Afterwards both
        // handles reference the same plugin object, and each must still be freed separately.
        // Setting Target on this GCHandle copy updates the shared handle entry, so the change is
        // visible through the stored slot.
        IntPtr value = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)value;
        object target = GetPropertiesPluginTarget(r);
        handle.Target = target;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreePropertiesHandle(DrawingPropertiesHandle* self)
    {
        // GCHandle.Free releases the handle. Zeroing the slot afterwards means a later getter on
        // this slot throws from the IntPtr-to-GCHandle conversion instead of resolving a released
        // handle value.
        IntPtr value = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)value;
        handle.Free();
        *(long*)self = 0L;
    }

    internal static unsafe DrawingPropertiesHandle* AllocPropertiesHandle(DrawingPropertiesHandle* self, ScenePlugins.DrawingPropertiesEditPlugin t)
    {
        // GCHandle.Alloc creates a normal handle that keeps t reachable until FreePropertiesHandle
        // runs. The 8-byte write replaces any value already in the slot without freeing it, so an
        // earlier handle stored there must be freed first or it stays allocated.
        IntPtr value = (IntPtr)GCHandle.Alloc(t);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe DrawingPropertiesHandle* AllocEmptyPropertiesHandle(DrawingPropertiesHandle* self)
    {
        // Allocates a real handle whose target is null. Getters return null until
        // SetPropertiesPluginHandle assigns a plugin, and the handle still needs
        // FreePropertiesHandle.
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)value.ToPointer();
        return self;
    }

    /// <summary>
    /// Delegates the whole teardown to DestroyCoa.
    /// </summary>
    internal static unsafe void ClearCoa(CoaBlock* self) => DestroyCoa(self);

    internal static unsafe void ClearCob(CobBlock* self) => DestroyCob(self);

    [SecuritySafeCritical]
    internal static unsafe ScenePlugins.DrawingPropertiesEditPlugin GetPropertiesPluginTarget(DrawingPropertiesHandle* self)
    {
        // SetPropertiesPluginHandle uses this getter to read the source plugin. Like the other
        // getters, it throws on a zeroed slot.
        IntPtr value = new IntPtr(*(long*)self);
        GCHandle handle = (GCHandle)value;
        return (ScenePlugins.DrawingPropertiesEditPlugin)handle.Target;
    }

    /// <summary>
    /// Returns the same address typed as void*. No offset is applied.
    /// </summary>
    internal static unsafe void* CoaAsVoidPtr(CoaBlock* self) => self;

    internal static unsafe void* CobAsVoidPtr(CobBlock* self) => self;

    internal static unsafe byte* ReturnBytePtr(byte* _Arg) => _Arg;

    internal static unsafe double* ReturnDoublePtr(double* _Arg) => _Arg;

    /// <summary>
    /// Both blocks are reinterpreted as CoaBlock, so the assignment follows whatever AssignCoa does
    /// with that layout.
    /// </summary>
    internal static unsafe void AssignCnz(CnzBlock* self, CnzBlock* _Right) => AssignCoa((CoaBlock*)self, (CoaBlock*)_Right);

    /// <summary>
    /// Both blocks are reinterpreted as CobBlock and handed to AssignCob.
    /// </summary>
    internal static unsafe void AssignCny(CnyBlock* self, CnyBlock* _Right) => AssignCob((CobBlock*)self, (CobBlock*)_Right);

    internal static unsafe void* CoaToVoidPtr(CoaBlock* self) => self;

    internal static unsafe void* CobToVoidPtr(CobBlock* self) => self;

    /// <summary>
    /// Returns the pointer unchanged.
    /// </summary>
    internal static unsafe CnyBlock* ReturnCny(CnyBlock* _Arg) => _Arg;

    internal static unsafe CnzBlock* ReturnCnz(CnzBlock* _Arg) => _Arg;

    internal static unsafe CoaBlock* ReturnCoa(CoaBlock* _Arg) => _Arg;

    internal static unsafe CobBlock* ReturnCob(CobBlock* _Arg) => _Arg;

    /// <summary>
    /// The body is empty, so the scene point passed in is not recorded or drawn by this method.
    /// </summary>
    internal static unsafe void HandleLinePoint(DrawLinePluginNative* self, PackedVectorSet* pointOnScene)
    {
    }

    /// <summary>
    /// Returns true whatever state the plugin is in.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanLineDraw(DrawLinePluginNative* self) => true;

    /// <summary>
    /// The body is empty, so the 3D point is not used here.
    /// </summary>
    internal static unsafe void HandleLinePoint3D(DrawLinePluginNative* self, HGM_Point3D* pointOnScene)
    {
    }

    /// <summary>
    /// Stores the plugin address as one 64-bit value in the iterator's first word. Later reads of
    /// this iterator yield that address.
    /// </summary>
    internal static unsafe NativeRecord126* InitLineCpqIterator(NativeRecord126* self, DrawLinePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    /// <summary>
    /// Uses the same single-word store as InitLineCpqIterator, for a different iterator type.
    /// </summary>
    internal static unsafe NativeRecord127* InitLineCprIterator(NativeRecord127* self, DrawLinePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    internal static unsafe CqbHandle* InitLineCqbIterator(CqbHandle* self, DrawLinePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    /// <summary>
    /// Stores the canvas address, not the plugin address, in the first word.
    /// </summary>
    internal static unsafe NativeRecord106* InitCanvasCqcIterator(NativeRecord106* self, IHGM_Canvas* canvas)
    {
        *(long*)self = (long)canvas;
        return self;
    }

    /// <summary>
    /// Returns false whatever state the plugin is in, so drawing is never reported as disabled.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLineDrawingDisabled(DrawLinePluginNative* self) => false;

    /// <summary>
    /// Returns the pointer unchanged.
    /// </summary>
    internal static unsafe NativeRecord126* ReturnCpq(NativeRecord126* _Arg) => _Arg;

    internal static unsafe NativeRecord127* ReturnCpr(NativeRecord127* _Arg) => _Arg;

    internal static unsafe CqbHandle* ReturnCqb(CqbHandle* _Arg) => _Arg;

    internal static unsafe NativeRecord126* ReturnCpqCopy(NativeRecord126* _Arg) => _Arg;

    internal static unsafe NativeRecord127* ReturnCprCopy(NativeRecord127* _Arg) => _Arg;

    internal static unsafe CqbHandle* ReturnCqbCopy(CqbHandle* _Arg) => _Arg;

    /// <summary>
    /// The owning block is not read. The pointer, the element count and the constant 16 are passed
    /// straight to DeallocateBytes. The same count used when the buffer was allocated is expected.
    /// </summary>
    internal static unsafe void DeallocCrvBuffer(CrvBlock* self, CrsBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe void DeallocCrwBuffer(CrwBlock* self, CrtBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe void DeallocCrxBuffer(CrxBlock* self, CruBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    /// <summary>
    /// A plain reinterpret cast with no address adjustment, so both types are read from the same
    /// starting byte.
    /// </summary>
    internal static unsafe CqbHandle* CryAsCqb(CryBlock* self) => (CqbHandle*)self;

    internal static unsafe CqbHandle* CryToCqb(CryBlock* self) => (CqbHandle*)self;

    /// <summary>
    /// Reinterprets the block as NullableBase at the same address.
    /// </summary>
    internal static unsafe NullableBase* CryAsZb(CryBlock* self) => (NullableBase*)self;

    internal static unsafe void DeallocCrzBuffer(CrzBlock* self, CrsBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe NativeRecord127* CsaAsCpr(CsaBlock* self) => (NativeRecord127*)self;

    internal static unsafe NativeRecord127* CsaToCpr(CsaBlock* self) => (NativeRecord127*)self;

    internal static unsafe NullableBase* CsaAsZb(CsaBlock* self) => (NullableBase*)self;

    internal static unsafe void DeallocCsbBuffer(CsbBlock* self, CrtBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe NativeRecord126* CscAsCpq(CscBlock* self) => (NativeRecord126*)self;

    internal static unsafe NativeRecord126* CscToCpq(CscBlock* self) => (NativeRecord126*)self;

    internal static unsafe NullableBase* CscAsZb(CscBlock* self) => (NullableBase*)self;

    internal static unsafe void DeallocCsdBuffer(CsdBlock* self, CruBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    /// <summary>
    /// Returns true for any argument without reading it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCpqValid(NativeRecord126* _Arg) => true;

    /// <summary>
    /// Returns self without copying anything from _Right.
    /// </summary>
    internal static unsafe CrxBlock* AssignCrx(CrxBlock* self, NullableBase* _Right) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCprValid(NativeRecord127* _Arg) => true;

    internal static unsafe CrwBlock* AssignCrw(CrwBlock* self, NullableBase* _Right) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCqbValid(CqbHandle* _Arg) => true;

    internal static unsafe CrvBlock* AssignCrv(CrvBlock* self, NullableBase* _Right) => self;

    internal static unsafe CrvBlock* AssignCrvCopy(CrvBlock* self, NullableBase* _Right) => self;

    internal static unsafe CqbHandle* ReturnCqbValue(CqbHandle* _Val) => _Val;

    /// <summary>
    /// The context argument is never read. The call forwards the handle and canvas to
    /// InvokeCqbOnCanvas.
    /// </summary>
    internal static unsafe void DrawCqbOnCanvas(ExecutionContext context, CqbHandle* self, IHGM_Canvas* canvas) => InvokeCqbOnCanvas(self, canvas);

    internal static unsafe CrwBlock* AssignCrwCopy(CrwBlock* self, NullableBase* _Right) => self;

    internal static unsafe NativeRecord127* ReturnCprValue(NativeRecord127* _Val) => _Val;

    internal static unsafe CrxBlock* AssignCrxCopy(CrxBlock* self, NullableBase* _Right) => self;

    internal static unsafe NativeRecord126* ReturnCpqValue(NativeRecord126* _Val) => _Val;

    /// <summary>
    /// Same address, reinterpreted as NullableBase.
    /// </summary>
    internal static unsafe NullableBase* CryToZb(CryBlock* self) => (NullableBase*)self;

    internal static unsafe NullableBase* CsaToZb(CsaBlock* self) => (NullableBase*)self;

    internal static unsafe NullableBase* CscToZb(CscBlock* self) => (NullableBase*)self;

    internal static unsafe NativeRecord126* ReturnCpqArg(NativeRecord126* _Arg) => _Arg;

    internal static unsafe NativeRecord127* ReturnCprArg(NativeRecord127* _Arg) => _Arg;

    internal static unsafe CqbHandle* ReturnCqbArg(CqbHandle* _Arg) => _Arg;

    /// <summary>
    /// Forwards to InvokeCqbOnCanvas with the same arguments.
    /// </summary>
    internal static unsafe void DrawCqbOnCanvasObj(CqbHandle* _Obj, IHGM_Canvas* canvas) => InvokeCqbOnCanvas(_Obj, canvas);

    /// <summary>
    /// Returns true for any iterator and comparer without reading them.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCpqMatch(NativeRecord126* iterator, Comparer comparer) => true;

    /// <summary>
    /// Ignores other and returns self unchanged.
    /// </summary>
    internal static unsafe CsdBlock* AssignCsd(CsdBlock* self, NullableBase* other) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCprMatch(NativeRecord127* iterator, Comparer comparer) => true;

    internal static unsafe CsbBlock* AssignCsb(CsbBlock* self, NullableBase* other) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCqbMatch(CqbHandle* iterator, Comparer comparer) => true;

    internal static unsafe CrzBlock* AssignCrz(CrzBlock* self, NullableBase* other) => self;

    internal static unsafe void DrawCqbOnCanvasAlt(CqbHandle* _Obj, IHGM_Canvas* canvas) => InvokeCqbOnCanvas(_Obj, canvas);

    internal static unsafe CqbHandle* ReturnCqbSelf(CqbHandle* _Arg) => _Arg;

    internal static unsafe NativeRecord127* ReturnCprSelf(NativeRecord127* _Arg) => _Arg;

    internal static unsafe NativeRecord126* ReturnCpqSelf(NativeRecord126* _Arg) => _Arg;

    /// <summary>
    /// Uses the float overload of Math.Abs, so the cast does not change the value. For example,
    /// -2.5f gives 2.5f and NaN stays NaN.
    /// </summary>
    internal static float AbsFloat(float _Xx) => (float)Math.Abs(_Xx);

    /// <summary>
    /// Passes the value straight to tanf with no range handling of its own.
    /// </summary>
    internal static float TanFloat(float _Xx) => tanf(_Xx);

    /// <summary>
    /// The body is empty, so the polyline point is not stored here.
    /// </summary>
    internal static unsafe void HandlePolylinePoint(DrawPolylinePluginNative* self, PackedVectorSet* pointOnScene)
    {
    }

    /// <summary>
    /// Stores the polyline plugin address in the iterator's first 8 bytes.
    /// </summary>
    internal static unsafe CubHandle* InitPolylineCubIterator(CubHandle* self, DrawPolylinePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    internal static unsafe NativeRecord128* InitPolylineCucIterator(NativeRecord128* self, DrawPolylinePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    internal static unsafe void HandlePolylinePoint3D(DrawPolylinePluginNative* self, HGM_Point3D* pointOnScene)
    {
    }

    internal static unsafe CulHandle* InitPolylineCulIterator(CulHandle* self, DrawPolylinePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    /// <summary>
    /// Stores the canvas address in the first word of the record.
    /// </summary>
    internal static unsafe NativeRecord107* InitCanvasCumIterator(NativeRecord107* self, IHGM_Canvas* canvas)
    {
        *(long*)self = (long)canvas;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCuqEqual(NativeBlock8Part16* self, NativeBlock8Part16* _Right)
    {
        // Compares only the stored addresses, not the vertices they point to. Two iterators
        // holding the same address are equal even if they were built from different containers.
        return *(long*)self == *(long*)_Right;
    }

    internal static unsafe NativeBlock8Part58* AdvanceCurPointer(NativeBlock8Part58* self)
    {
        *(long*)self += 8L;
        return self;
    }

    /// <summary>
    /// Returns the stored address typed as a pointer to a slot. Dereferencing it gives the vertex
    /// pointer held there.
    /// </summary>
    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** ReadCurPointer(NativeBlock8Part58* self) => (DrawPolylinePluginNative.VertexAndHGM**)(*(long*)self);

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** IndexCupPointer(CupBlock* self, ulong _Pos)
    {
        // Reads the begin address from the container's first word and adds _Pos * 8. For example,
        // begin 0x4000 with _Pos 3 gives 0x4018. There is no bounds check against the container's
        // size.
        return (DrawPolylinePluginNative.VertexAndHGM**)((long)(_Pos * 8ul) + *(long*)self);
    }

    internal static unsafe NativeBlock8Part58* CopyCupToCur(CupBlock* self, NativeBlock8Part58* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// All cleanup is delegated to TidyCup.
    /// </summary>
    internal static unsafe void DestroyCup(CupBlock* self) => TidyCup(self);

    /// <summary>
    /// The exact inverse of IsCuqEqual: the stored addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCuqNotEqual(NativeBlock8Part16* self, NativeBlock8Part16* _Right) => *(long*)self != *(long*)_Right;

    internal static unsafe NativeBlock8Part16* AdvanceCuqPointer(NativeBlock8Part16* self)
    {
        *(long*)self += 8L;
        return self;
    }

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** ReadCuqPointer(NativeBlock8Part16* self) => (DrawPolylinePluginNative.VertexAndHGM**)(*(long*)self);

    internal static unsafe NativeBlock8Part58* InitCurFromVertices(NativeBlock8Part58* self, DrawPolylinePluginNative.VertexAndHGM** _Parg, _Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// Same address, viewed as a pointer to the first vertex-pointer field.
    /// </summary>
    internal static unsafe DrawPolylinePluginNative.VertexAndHGM*** CusAsVertexPointer(CusBlock* self) => (DrawPolylinePluginNative.VertexAndHGM***)self;

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM*** CusToVertexPointer(CusBlock* self) => (DrawPolylinePluginNative.VertexAndHGM***)self;

    internal static unsafe NativeBlock24Part97* CusAsCut(CusBlock* self) => (NativeBlock24Part97*)self;

    internal static unsafe CuuBlock* CusAsCuu(CusBlock* self) => (CuuBlock*)self;

    /// <summary>
    /// The body is empty, so nothing in the block is reset.
    /// </summary>
    internal static unsafe void ResetCus(CusBlock* self)
    {
    }

    /// <summary>
    /// The body is empty, so no capacity is reserved for the range.
    /// </summary>
    internal static unsafe void ReserveCupRange(CupBlock* self, DrawPolylinePluginNative.VertexAndHGM** _First, DrawPolylinePluginNative.VertexAndHGM** _Last)
    {
    }

    /// <summary>
    /// The body is empty, so elements between _First and _Last are not copied into the container.
    /// </summary>
    internal static unsafe void AssignCupRange(CupBlock* self, DrawPolylinePluginNative.VertexAndHGM** _First, DrawPolylinePluginNative.VertexAndHGM** _Last)
    {
    }

    internal static unsafe NativeBlock24Part97* CuzAsCut(CuzBlock* self) => (NativeBlock24Part97*)self;

    internal static unsafe CuuBlock* CuzAsCuu(CuzBlock* self) => (CuuBlock*)self;

    /// <summary>
    /// The body is empty, so other's address is not copied into self.
    /// </summary>
    internal static unsafe void AssignCuq(NativeBlock8Part16* self, NativeBlock8Part16* other)
    {
    }

    /// <summary>
    /// Stores _Parg as the current address. _Pvector is not read.
    /// </summary>
    internal static unsafe NativeBlock8Part16* InitCuqFromVertices(NativeBlock8Part16* self, DrawPolylinePluginNative.VertexAndHGM** _Parg, _Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe NativeBlock8Part58* OffsetCurBackward(NativeBlock8Part58* self, long _Off)
    {
        *(long*)self += _Off * -8L;
        return self;
    }

    /// <summary>
    /// Uses 8 per element, the same as AllocCuuBuffer, so a buffer is released with the sizing it
    /// was allocated with.
    /// </summary>
    internal static unsafe void DeallocCuuBuffer(CuuBlock* self, DrawPolylinePluginNative.VertexAndHGM** _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 8ul);

    internal static unsafe NativeBlock24Part97* CusToCut(CusBlock* self) => (NativeBlock24Part97*)self;

    /// <summary>
    /// 2305843009213693951 is 2^61 - 1, which equals ulong.MaxValue / 8 in integer division. It is
    /// the largest element count whose 8-byte slots still fit in a 64-bit byte count.
    /// </summary>
    internal static unsafe ulong MaxSizeCup(CupBlock* self) => 2305843009213693951ul;

    internal static unsafe NativeBlock24Part97* CuzToCut(CuzBlock* self) => (NativeBlock24Part97*)self;

    internal static unsafe NativeBlock8Part58* OffsetCurForward(NativeBlock8Part58* self, long _Off)
    {
        *(long*)self += _Off * 8L;
        return self;
    }

    /// <summary>
    /// Returns the same 2^61 - 1 limit as MaxSizeCup. The tag argument is not read.
    /// </summary>
    internal static unsafe ulong MaxSizeCuu(CuuBlock* self, NilTag unused) => 2305843009213693951ul;

    /// <summary>
    /// Passes the count, 8 per element and true to AllocateBytes, and views the result as an array
    /// of vertex pointers. Release it with DeallocCuuBuffer using the same count.
    /// </summary>
    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** AllocCuuBuffer(CuuBlock* self, ulong _Count) => (DrawPolylinePluginNative.VertexAndHGM**)AllocateBytes(_Count, 8ul, true);

    internal static unsafe CuuBlock* CusToCuu(CusBlock* self) => (CuuBlock*)self;

    /// <summary>
    /// Uses the same 8-byte element size as AllocCvaBuffer.
    /// </summary>
    internal static unsafe void DeallocCvaBuffer(CvaBlock* self, DrawPolylinePluginNative.VertexAndHGM** _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 8ul);

    internal static unsafe CuuBlock* CuzToCuu(CuzBlock* self) => (CuuBlock*)self;

    internal static unsafe NativeBlock8Part16* OffsetCuqPointer(NativeBlock8Part16* self, long _Off)
    {
        *(long*)self += _Off * 8L;
        return self;
    }

    /// <summary>
    /// Returns the same 2^61 - 1 limit for 8-byte elements.
    /// </summary>
    internal static unsafe ulong MaxSizeCva(CvaBlock* _Al) => 2305843009213693951ul;

    /// <summary>
    /// Allocates in the same way as AllocCuuBuffer, with 8 bytes per element and true passed on.
    /// </summary>
    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** AllocCvaBuffer(CvaBlock* self, ulong _Count) => (DrawPolylinePluginNative.VertexAndHGM**)AllocateBytes(_Count, 8ul, true);

    internal static unsafe ulong MaxSizeCvaAlt(CvaBlock* self) => 2305843009213693951ul;

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** ReturnVertexPointer(DrawPolylinePluginNative.VertexAndHGM** _Ptr) => _Ptr;

    /// <summary>
    /// The body is empty, so destroying a single slot does nothing.
    /// </summary>
    internal static unsafe void FreeCuuPointer(CuuBlock* self, DrawPolylinePluginNative.VertexAndHGM** _Ptr)
    {
    }

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** ReturnVertexValue(DrawPolylinePluginNative.VertexAndHGM** _Val) => _Val;

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** ReturnVertexArg(DrawPolylinePluginNative.VertexAndHGM** _Arg) => _Arg;

    internal static unsafe void CopyCuuPointer(CuuBlock* self, DrawPolylinePluginNative.VertexAndHGM** _Ptr, DrawPolylinePluginNative.VertexAndHGM** source)
    {
        // A null destination means nothing is written. The source is dereferenced only when _Ptr
        // is non-null, and 8 bytes, one vertex pointer, are copied.
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    /// <summary>
    /// The body is empty. Slots between _First and _Last keep their values, and the vertices they
    /// point to are not freed here.
    /// </summary>
    internal static unsafe void DestroyVertexRange(DrawPolylinePluginNative.VertexAndHGM** _First, DrawPolylinePluginNative.VertexAndHGM** _Last, CuuBlock* _Al)
    {
    }

    internal static unsafe CuuBlock* ReturnCuu(CuuBlock* self) => self;

    internal static unsafe CvaBlock* ReturnCva(CvaBlock* self) => self;

    internal static unsafe CubHandle* ReturnCub(CubHandle* _Arg) => _Arg;

    internal static unsafe NativeRecord128* ReturnCuc(NativeRecord128* _Arg) => _Arg;

    internal static unsafe CulHandle* ReturnCul(CulHandle* _Arg) => _Arg;

    /// <summary>
    /// The body is empty, so nothing is released for the slot.
    /// </summary>
    internal static unsafe void FreeCvaPointer(CvaBlock* _Al, DrawPolylinePluginNative.VertexAndHGM** _Ptr)
    {
    }

    internal static unsafe void CopyCvaPointer(CvaBlock* _Al, DrawPolylinePluginNative.VertexAndHGM** _Ptr, DrawPolylinePluginNative.VertexAndHGM** source)
    {
        // Uses the same null-guarded 8-byte copy as CopyCuuPointer.
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    /// <summary>
    /// The body is empty and the allocator and tag are not read.
    /// </summary>
    internal static unsafe void DestroyVertexRangeAlt(DrawPolylinePluginNative.VertexAndHGM** first, DrawPolylinePluginNative.VertexAndHGM** last, CuuBlock* allocator, AllocatorPc tag)
    {
    }

    internal static unsafe CubHandle* ReturnCubArg(CubHandle* _Arg) => _Arg;

    internal static unsafe NativeRecord128* ReturnCucArg(NativeRecord128* _Arg) => _Arg;

    internal static unsafe CulHandle* ReturnCulArg(CulHandle* _Arg) => _Arg;

    internal static unsafe void FreeCvaPointerAlt(CvaBlock* self, DrawPolylinePluginNative.VertexAndHGM** _Ptr)
    {
    }

    internal static unsafe void CopyCvaPointerAlt(CvaBlock* self, DrawPolylinePluginNative.VertexAndHGM** _Ptr, DrawPolylinePluginNative.VertexAndHGM** source)
    {
        // Copies one vertex pointer only when the destination is non-null.
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM** ReturnVertexSource(DrawPolylinePluginNative.VertexAndHGM** _Src) => _Src;

    internal static unsafe DrawPolylinePluginNative.VertexAndHGM*** AssignVertexDest(DrawPolylinePluginNative.VertexAndHGM*** _Dest, DrawPolylinePluginNative.VertexAndHGM** _Src)
    {
        *(long*)_Dest = (long)_Src;
        return _Dest;
    }

    /// <summary>
    /// Passes the count and 16 per element to DeallocateBytes. The block itself is not read.
    /// </summary>
    internal static unsafe void DeallocCwpBuffer(CwpBlock* self, CwmBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe void DeallocCwqBuffer(CwqBlock* self, CwnBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe void DeallocCwrBuffer(CwrBlock* self, CwoBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    /// <summary>
    /// Reinterprets the block at the same address with no offset.
    /// </summary>
    internal static unsafe CulHandle* CwsAsCul(CwsBlock* self) => (CulHandle*)self;

    internal static unsafe CulHandle* CwsToCul(CwsBlock* self) => (CulHandle*)self;

    internal static unsafe NullableBase* CwsAsZb(CwsBlock* self) => (NullableBase*)self;

    internal static unsafe void DeallocCwtBuffer(CwtBlock* self, CwmBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe NativeRecord128* CwuAsCuc(CwuBlock* self) => (NativeRecord128*)self;

    internal static unsafe NativeRecord128* CwuToCuc(CwuBlock* self) => (NativeRecord128*)self;

    internal static unsafe NullableBase* CwuAsZb(CwuBlock* self) => (NullableBase*)self;

    internal static unsafe void DeallocCwvBuffer(CwvBlock* self, CwnBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    internal static unsafe CubHandle* CwwAsCub(CwwBlock* self) => (CubHandle*)self;

    internal static unsafe CubHandle* CwwToCub(CwwBlock* self) => (CubHandle*)self;

    internal static unsafe NullableBase* CwwAsZb(CwwBlock* self) => (NullableBase*)self;

    internal static unsafe void DeallocCwxBuffer(CwxBlock* self, CwoBlock* _Ptr, ulong _Count) => DeallocateBytes(_Ptr, _Count, 16ul);

    /// <summary>
    /// Returns true for any argument.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCubValid(CubHandle* _Arg) => true;

    /// <summary>
    /// Returns self without reading _Right.
    /// </summary>
    internal static unsafe CwrBlock* AssignCwr(CwrBlock* self, NullableBase* _Right) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCucValid(NativeRecord128* _Arg) => true;

    internal static unsafe CwqBlock* AssignCwq(CwqBlock* self, NullableBase* _Right) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCulValid(CulHandle* _Arg) => true;

    internal static unsafe CwpBlock* AssignCwp(CwpBlock* self, NullableBase* _Right) => self;

    /// <summary>
    /// Returns self without reading first or last.
    /// </summary>
    internal static unsafe _Really_trivial_ptr_iterator_tag* InitTrivialPtrIterator(_Really_trivial_ptr_iterator_tag* self, DrawPolylinePluginNative.VertexAndHGM*** first, DrawPolylinePluginNative.VertexAndHGM*** last) => self;

    internal static unsafe CwpBlock* AssignCwpCopy(CwpBlock* self, NullableBase* _Right) => self;

    internal static unsafe CulHandle* ReturnCulValue(CulHandle* _Val) => _Val;

    /// <summary>
    /// The context is not read. The handle and canvas go straight to InvokeCulOnCanvas.
    /// </summary>
    internal static unsafe void DrawCulOnCanvas(ExecutionContext context, CulHandle* self, IHGM_Canvas* canvas) => InvokeCulOnCanvas(self, canvas);

    internal static unsafe CwqBlock* AssignCwqCopy(CwqBlock* self, NullableBase* _Right) => self;

    internal static unsafe NativeRecord128* ReturnCucValue(NativeRecord128* _Val) => _Val;

    internal static unsafe CwrBlock* AssignCwrCopy(CwrBlock* self, NullableBase* _Right) => self;

    internal static unsafe CubHandle* ReturnCubValue(CubHandle* _Val) => _Val;

    internal static unsafe NullableBase* CwsToZb(CwsBlock* self) => (NullableBase*)self;

    internal static unsafe NullableBase* CwuToZb(CwuBlock* self) => (NullableBase*)self;

    internal static unsafe NullableBase* CwwToZb(CwwBlock* self) => (NullableBase*)self;

    internal static unsafe CubHandle* ReturnCubSelf(CubHandle* _Arg) => _Arg;

    internal static unsafe NativeRecord128* ReturnCucSelf(NativeRecord128* _Arg) => _Arg;

    internal static unsafe CulHandle* ReturnCulSelf(CulHandle* _Arg) => _Arg;

    internal static unsafe void DrawCulOnCanvasObj(CulHandle* _Obj, IHGM_Canvas* canvas) => InvokeCulOnCanvas(_Obj, canvas);

    /// <summary>
    /// Returns true for any iterator and comparer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCubMatch(CubHandle* iterator, Comparer comparer) => true;

    /// <summary>
    /// Ignores other and returns self.
    /// </summary>
    internal static unsafe CwxBlock* AssignCwx(CwxBlock* self, NullableBase* other) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCucMatch(NativeRecord128* iterator, Comparer comparer) => true;

    internal static unsafe CwvBlock* AssignCwv(CwvBlock* self, NullableBase* other) => self;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCulMatch(CulHandle* iterator, Comparer comparer) => true;

    internal static unsafe CwtBlock* AssignCwt(CwtBlock* self, NullableBase* other) => self;

    /// <summary>
    /// Performs the same forwarding as DrawCulOnCanvasObj.
    /// </summary>
    internal static unsafe void DrawCulOnCanvasAlt(CulHandle* _Obj, IHGM_Canvas* canvas) => InvokeCulOnCanvas(_Obj, canvas);

    internal static unsafe CulHandle* ReturnCulSelfAlt(CulHandle* _Arg) => _Arg;

    internal static unsafe NativeRecord128* ReturnCucSelfAlt(NativeRecord128* _Arg) => _Arg;

    internal static unsafe CubHandle* ReturnCubSelfAlt(CubHandle* _Arg) => _Arg;

    /// <summary>
    /// The body is empty, so the rectangle point is not used.
    /// </summary>
    internal static unsafe void HandleRectanglePoint(DrawRectanglePluginNative* self, PackedVectorSet* pointOnScene)
    {
    }

    /// <summary>
    /// The body is empty, so the 3D rectangle point is not used.
    /// </summary>
    internal static unsafe void HandleRectanglePoint3D(DrawRectanglePluginNative* self, HGM_Point3D* pointOnScene)
    {
    }

    /// <summary>
    /// Stores the rectangle plugin address in the iterator's first 8 bytes.
    /// </summary>
    internal static unsafe CxkHandle* InitRectangleCxkIterator(CxkHandle* self, DrawRectanglePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    internal static unsafe CxlHandle* InitRectangleCxlIterator(CxlHandle* self, DrawRectanglePluginNative* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    /// <summary>
    /// Stores the canvas address in the record's first word.
    /// </summary>
    internal static unsafe NativeRecord108* InitCanvasCxnIterator(NativeRecord108* self, IHGM_Canvas* canvas)
    {
        *(long*)self = (long)canvas;
        return self;
    }

    internal static unsafe NativeRecord109* InitCanvasCxoIterator(NativeRecord109* self, IHGM_Canvas* canvas)
    {
        *(long*)self = (long)canvas;
        return self;
    }

    internal static unsafe HelpDimension** IndexCxsPointer(CxsBlock* self, ulong _Pos)
    {
        // Uses the same indexing as IndexCupPointer, over HelpDimension pointers: begin + _Pos *
        // 8. _Pos 0 yields the begin address, and there is no bounds check.
        return (HelpDimension**)((long)(_Pos * 8ul) + *(long*)self);
    }

    /// <summary>
    /// Same address, viewed as a pointer to the first HelpDimension-pointer field.
    /// </summary>
    internal static unsafe HelpDimension*** CxtAsHelpDimension(CxtBlock* self) => (HelpDimension***)self;

    internal static unsafe HelpDimension*** CxtToHelpDimension(CxtBlock* self) => (HelpDimension***)self;

    /// <summary>
    /// Reinterpret cast with no offset.
    /// </summary>
    internal static unsafe NativeBlock24Part117* CxtAsCxw(CxtBlock* self) => (NativeBlock24Part117*)self;

    internal static unsafe NativeBlock24Part117* CxtToCxw(CxtBlock* self) => (NativeBlock24Part117*)self;

    internal static unsafe NativeBlock24Part117* CxxAsCxw(CxxBlock* self) => (NativeBlock24Part117*)self;

    internal static unsafe NativeBlock24Part117* CxxToCxw(CxxBlock* self) => (NativeBlock24Part117*)self;

    /// <summary>
    /// Returns the pointer unchanged.
    /// </summary>
    internal static unsafe CxkHandle* ReturnCxkArg(CxkHandle* _Arg) => _Arg;

    internal static unsafe CxlHandle* ReturnCxlArg(CxlHandle* _Arg) => _Arg;

    internal static unsafe CxkHandle* ReturnCxkSelf(CxkHandle* _Arg) => _Arg;
}
