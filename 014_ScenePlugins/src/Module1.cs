/*
 * Static pointer helpers on Module1 that let managed code work with native scene-plugin data by
 * reading and writing raw 64-bit addresses. Two angle helpers wrap a rotation into the range
 * −2π..2π and measure the shorter gap between two angles. Most other methods treat a native
 * record, iterator or container as an address held in its first 8 bytes. They store a pointer
 * there, read it back, step it by a fixed element stride of 8, 16, 48, 64 or 84 bytes, or
 * reinterpret the same address as another type. Allocation and release pass an element count and a
 * stride to adbl and adbm, and the max-count methods return ulong.MaxValue divided by 8, 32 or 48.
 * No state is kept; everything moves through the pointers callers pass in.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Kernel;
using System.Xml.Serialization;
using HGraphicsViewer;
using DevComponents.DotNetBar;
using ScenePlugins;
using HDialogControllers;

unsafe internal partial class Module1
{
	/// <summary>
	/// Hands back the handle it was given; the second argument is neither read nor dereferenced.
	/// </summary>
	internal static OpaqueHandle* ReturnFirstHandle(OpaqueHandle* _Tid, Native.gj* __unnamed001)
	{
		return _Tid;
	}
	internal static OpaqueHandle* ReturnHandle(OpaqueHandle* _Arg)
	{
		return _Arg;
	}
	/// <summary>
	/// Wraps a rotation in radians, in place, by repeated ±2π steps until it lies within −2π..2π; a
	/// value exactly at ±2π is left as it is. Example: 13.0 becomes 6.7168 after one step, then
	/// 0.4336 after the recursive second step. NaN fails both comparisons and comes back unchanged.
	/// </summary>
	internal static void ValidateRotation(double* rotation)
	{
		// Reads the value once per call; each recursive call reads the value just written through
		// the pointer.
		double input = *rotation;
		// The threshold is 2π as a float widened to double, the same value GetTwoPi returns, so
		// float and double callers wrap at the same point.
		if (input > 6.2831854820251465)
		{
			*rotation = input - 6.2831854820251465;
			// Each call removes one full turn, so recursion depth grows with the size of the
			// input.
			ValidateRotation(rotation);
		}
		else
			if (input < -6.2831854820251465)
		{
			*rotation = input + 6.2831854820251465;
			ValidateRotation(rotation);
		}
	}
	/// <summary>
	/// Single-precision 2π, the same value ValidateRotation compares against in double form.
	/// </summary>
	internal static float GetTwoPi()
	{
		return 6.2831855f;
	}
	/// <summary>
	/// Returns the smaller angle between two directions, folding any raw gap above π back to 2π
	/// minus the gap. Example: 0.1 and 6.0 give a raw gap of 5.9, which exceeds π, so the result is
	/// π − (5.9 − π) = 2π − 5.9 ≈ 0.383.
	/// </summary>
	internal static float AngleDiff(float angle1, float angle2)
	{
		// The subtraction is done in double before the cast back to float.
		float diff = (float)Math.Abs((double)angle1 - (double)angle2);
		// Only gaps strictly above π are folded; a gap of exactly π stays π.
		if (diff > 3.1415927f)
			diff = (float)(3.1415927410125732 - (diff - 3.1415927410125732));
		return diff;
	}
	/// <summary>
	/// Writes the canvas address into the first 8 bytes of the record and returns the record
	/// pointer so calls can be chained; the rest of the record is left as it was.
	/// </summary>
	internal static NativeLayouts.Group15.NativeRecord101* StoreCanvasHandle(NativeLayouts.Group15.NativeRecord101* a, IHGM_Canvas* b)
	{
		*(long*)a = (long)b;
		return a;
	}
	/// <summary>
	/// Acts only on key codes 27 and 46, which are Keys.Escape and Keys.Delete in Windows Forms,
	/// and forwards the code to aeib. Other keys do nothing, and the modifier flags and
	/// stopPropagate are neither read nor written.
	/// </summary>
	internal static void HandleAngleDistanceKey(AngleDistancePluginNative* a, int keyCode, bool* stopPropagate, bool altPressed, bool shiftPressed, bool ctrlPressed)
	{
		if (keyCode == 27 || keyCode == 46)
		{
			aeib(a, keyCode);
		}
	}
	/// <summary>
	/// Copies the 8-byte address held at a into b, so b becomes a second iterator over the same
	/// position; a stays unchanged.
	/// </summary>
	internal static Native.NativeBlock8Part67* CopyPointerValue(Native.BasicPointerSource* a, Native.NativeBlock8Part67* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}
	/// <summary>
	/// Stores the element address _Parg in the iterator's first 8 bytes; _Pvector is not read.
	/// </summary>
	internal static Native.NativeBlock8Part67* InitHotPointRef(Native.NativeBlock8Part67* a, H_HotPoint** _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	/// <summary>
	/// Reinterprets the container start as an H_HotPoint** slot; no memory is read.
	/// </summary>
	internal static H_HotPoint*** CastToHotPointRef(Native.BasicPointerVectorSource* a)
	{
		return (H_HotPoint***)a;
	}
	internal static Native.NativeBlock24Part106* CastToBswRef(Native.BasicPointerVectorSource* a)
	{
		return (Native.NativeBlock24Part106*)a;
	}
	/// <summary>
	/// Takes a range of HGM_Base** and returns without reading or writing it.
	/// </summary>
	internal static void DiscardBaseRange(Native.NodeGk* a, HGM_Base** A_0, HGM_Base** A_1)
	{
	}
	internal static Native.NativeBlock24Part106* CastToBsw(Native.BasicPointerBase* a)
	{
		return (Native.NativeBlock24Part106*)a;
	}
	internal static Native.NativeBlock8Part25* InitHotPointPair(Native.NativeBlock8Part25* a, H_HotPoint** _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	/// <summary>
	/// Upper bound on element count: ulong.MaxValue divided by 8, so the count times an 8-byte
	/// element size cannot wrap a ulong.
	/// </summary>
	internal static ulong GetMaxSize(Native.NodeGk* a)
	{
		return 2305843009213693951UL;
	}
	internal static ulong GetMaxCount(Native.AllocatorBhj* a, Native.NilTag A_0)
	{
		return 2305843009213693951UL;
	}
	/// <summary>
	/// Passes _Count and an element size of 8 to adbl. Keeping _Count at or below GetMaxCount keeps
	/// _Count times 8 within a ulong.
	/// </summary>
	internal static HGM_Base** AllocateBaseArray(Native.AllocatorBhj* a, ulong _Count)
	{
		return (HGM_Base**)adbl(_Count, 8ul, true);
	}
	/// <summary>
	/// Reinterprets the address only; no fields are read.
	/// </summary>
	internal static Native.AllocatorBhj* CastToBhj(Native.hz* a)
	{
		return (Native.AllocatorBhj*)a;
	}
	internal static Native.AllocatorBhj* CastIvToBhj(Native.iv* a)
	{
		return (Native.AllocatorBhj*)a;
	}
	internal static ulong GetMaxBaseCount(Native.AllocatorBhl* _Al)
	{
		return 2305843009213693951UL;
	}
	/// <summary>
	/// Same request as AllocateBaseArray, reached through the AllocatorBhl type.
	/// </summary>
	internal static HGM_Base** AllocateBaseBuffer(Native.AllocatorBhl* a, ulong _Count)
	{
		return (HGM_Base**)adbl(_Count, 8ul, true);
	}
	internal static ulong GetMaxBufferSize(Native.AllocatorBhl* a)
	{
		return 2305843009213693951UL;
	}
	/// <summary>
	/// Returns true only when aeij returns 0; any other result, of either sign, gives false.
	/// </summary>
	internal static bool IsEqualToCString(Native.ga* _Left, sbyte* _Right)
	{
		bool resultOfUnaryOperation = (aeij(_Left, _Right) == 0);
		return resultOfUnaryOperation;
	}
	internal static float GetPi2()
	{
		return 3.1415927f;
	}
	/// <summary>
	/// Same zero test as IsEqualToCString, here comparing two string objects.
	/// </summary>
	internal static bool IsEqualToStringObject(Native.ga* _Left, Native.ga* _Right)
	{
		bool resultOfUnaryOperation = (aeij(_Left, _Right) == 0);
		return resultOfUnaryOperation;
	}
	internal static Native.bru* ReturnBruArg(Native.bru* _Arg)
	{
		return _Arg;
	}
	internal static HGM_Base** ReturnBasePtrValue(HGM_Base** _Val)
	{
		return _Val;
	}
	internal static HGM_Base** ReturnBasePtr(HGM_Base** _Ptr)
	{
		return _Ptr;
	}
	/// <summary>
	/// Copies the pointer stored at _Val into the slot at _Ptr. A null _Ptr skips the write, and
	/// _Val is then never dereferenced. A non-null _Ptr requires a readable _Val.
	/// </summary>
	internal static void CopyBaseIfNotNull(Native.AllocatorBhj* a, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static void CopyBaseIfNotNullAlt(Native.AllocatorBhj* a, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static Native.AllocatorBhj* ReturnBhjArg(Native.AllocatorBhj* a)
	{
		return a;
	}
	internal static Native.AllocatorBhl* ReturnBhlArg(Native.AllocatorBhl* a)
	{
		return a;
	}
	internal static HGM_Base** ReturnBasePtrArg(HGM_Base** _Arg)
	{
		return _Arg;
	}
	/// <summary>
	/// Same guarded copy as CopyBaseIfNotNull, for the AllocatorBhl type; only _Ptr and _Val take
	/// part.
	/// </summary>
	internal static void CopyBhlBaseIfNotNull(Native.AllocatorBhl* a, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static HGM_Base** ReturnBasePtrAlt(HGM_Base** _Arg)
	{
		return _Arg;
	}
	internal static void CopyBhlBaseIfNotNullAlt(Native.AllocatorBhl* _Al, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	/// <summary>
	/// Loads the H_HotPoint** address the iterator holds at offset zero.
	/// </summary>
	internal static H_HotPoint** ReadHotPointRef(Native.NativeBlock8Part67* a)
	{
		return *(H_HotPoint***)a;
	}
	internal static HGM_Base** ReadBaseRef(Native.NativeBlock8Part61* a)
	{
		return *(HGM_Base***)a;
	}
	internal static void CopyBhlBaseIfNotNullB(Native.AllocatorBhl* a, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static void CopyBhlBaseIfNotNullC(Native.AllocatorBhl* _Al, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static HGM_Base** ReturnBaseSource(HGM_Base** _Src)
	{
		return _Src;
	}
	/// <summary>
	/// Stores _Src through _Dest and returns _Dest, so the caller's slot now holds _Src.
	/// </summary>
	internal static HGM_Base*** StoreBaseRef(HGM_Base*** _Dest, HGM_Base** _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}
	/// <summary>
	/// Returns the tag pointer; the two range arguments are not read.
	/// </summary>
	internal static Native._Really_trivial_ptr_iterator_tag* ReturnIteratorTag2(Native._Really_trivial_ptr_iterator_tag* a, HGM_Base*** A_0, HGM_Base*** A_1)
	{
		return a;
	}
	/// <summary>
	/// Returns at once; neither the plugin nor the point is touched.
	/// </summary>
	internal static void HandleCustomSnapPoint(CreateCustomSnapPointPluginNative* a, HGM_Point3D* pointOnScene)
	{
	}
	internal static void HandleCustomSnapVector(CreateCustomSnapPointPluginNative* a, Layouts.PackedVectorSet* pointOnScene)
	{
	}
	internal static NativeLayouts.Group16.NativeRecord102* StoreCanvasPointer(NativeLayouts.Group16.NativeRecord102* a, IHGM_Canvas* b)
	{
		*(long*)a = (long)b;
		return a;
	}
	/// <summary>
	/// Recovers the managed ScenePlugin behind a native handle whose first 8 bytes hold a GCHandle
	/// converted to IntPtr. The handle must still be allocated. A zero value makes the GCHandle
	/// conversion throw InvalidOperationException, and a target that is not a ScenePlugin makes the
	/// cast throw InvalidCastException.
	/// </summary>
	internal static ScenePlugin GetScenePluginFromHandle2(ScenePluginHandle* a)
	{
		var tempPtr = new IntPtr(*(long*)a);
		GCHandle handle = (GCHandle)tempPtr;
		ScenePlugin plugin = (ScenePlugin)handle.Target;
		return plugin;
	}
	/// <summary>
	/// Views the bxs record as floats starting at its first byte, without copying.
	/// </summary>
	internal static float* AsFloatPointer(Layouts.bxs* m)
	{
		return (float*)m;
	}
	internal static float ReadFloatValue(Layouts.bxs* m)
	{
		return aely(m);
	}
	internal static void HandleSnapPointsPoint(CreateSnapPointsPluginNative* a, HGM_Point3D* pointOnScene)
	{
	}
	internal static void HandleSnapPointsVector(CreateSnapPointsPluginNative* a, Layouts.PackedVectorSet* pointOnScene)
	{
	}
	internal static void HandleSnapPointsKey(CreateSnapPointsPluginNative* a, int keyCode, bool* stopPropagate, bool altPressed, bool shiftPressed, bool ctrlPressed)
	{
	}
	internal static NativeLayouts.Group17.NativeRecord103* StoreCanvasSlot(NativeLayouts.Group17.NativeRecord103* a, IHGM_Canvas* b)
	{
		*(long*)a = (long)b;
		return a;
	}
	/// <summary>
	/// Indexes a native array of SelectedItem* slots by reading the base address from a and adding
	/// _Pos times 8 bytes. Example: _Pos 3 yields base + 24. There is no bounds check, so _Pos must
	/// be below the array's element count.
	/// </summary>
	internal static SelectedItem** GetSelectedItemAt(Native.RangeBza* a, ulong _Pos)
	{
		return (SelectedItem**)(*(long*)a + (long)(_Pos * 8ul));
	}
	/// <summary>
	/// Two iterators differ when the addresses they hold differ; the data they point to is not
	/// compared.
	/// </summary>
	internal static bool IsIteratorNotEqual(Native.NativeBlock8Part54* a, Native.NativeBlock8Part54* _Right)
	{
		bool resultOfUnaryOperation = (*(long*)a != *(long*)_Right);
		return resultOfUnaryOperation;
	}
	/// <summary>
	/// Moves the iterator forward by one 16-byte axs element, the same size that
	/// DeallocateReferenceArray and DeallocateAxsArray pass for axs storage.
	/// </summary>
	internal static Native.NativeBlock8Part93* AdvanceIterator(Native.NativeBlock8Part93* a)
	{
		*(long*)a = *(long*)a + 16;
		return a;
	}
	/// <summary>
	/// Returns the element address the iterator currently holds, typed as axs.
	/// </summary>
	internal static Native.axs* GetIteratorTarget(Native.NativeBlock8Part93* a)
	{
		return *(Native.axs**)a;
	}
	/// <summary>
	/// Copies the position from a into _Right. Here the destination is the second argument, the
	/// opposite of CopyPointerValue.
	/// </summary>
	internal static Native.NativeBlock8Part93* CopyIteratorValue(Native.bzd* a, Native.NativeBlock8Part93* _Right)
	{
		*(long*)_Right = *(long*)a;
		return _Right;
	}
	internal static void ResetContainerState(Native.bzd* a)
	{
		aenp(a);
	}
	/// <summary>
	/// Treats the element's first 8 bytes as an HGM_ReferencePoint pointer and returns it.
	/// </summary>
	internal static HGM_ReferencePoint* GetReferencePointValue(Native.axs* a)
	{
		return *(HGM_ReferencePoint**)a;
	}
	/// <summary>
	/// Indexes native storage of 48-byte HGM_Point3D elements by reading the base from a and adding
	/// _Pos times 48. Example: _Pos 2 gives base + 96. There is no bounds check.
	/// </summary>
	internal static HGM_Point3D* GetPoint3DAt(Native.bze* a, ulong _Pos)
	{
		return (HGM_Point3D*)(*(long*)a + (long)(_Pos * 48ul));
	}
	internal static void ClearPoint3DContainer(Native.bze* a)
	{
		aenv(a);
	}
	internal static SelectedItem*** CastToSelectedItemGrid(Native.ContainerBzf* a)
	{
		return (SelectedItem***)a;
	}
	internal static bool IsIteratorEqual(Native.NativeBlock8Part54* a, Native.NativeBlock8Part54* _Right)
	{
		bool resultOfUnaryOperation = (*(long*)a == *(long*)_Right);
		return resultOfUnaryOperation;
	}
	/// <summary>
	/// Same 16-byte forward step as AdvanceIterator, for the other iterator struct.
	/// </summary>
	internal static Native.NativeBlock8Part54* AdvanceBzbIterator(Native.NativeBlock8Part54* a)
	{
		*(long*)a = *(long*)a + 16;
		return a;
	}
	internal static Native.axs* GetBzbTarget(Native.NativeBlock8Part54* a)
	{
		return *(Native.axs**)a;
	}
	internal static Native.NativeBlock8Part93* InitIteratorFromRef(Native.NativeBlock8Part93* a, Native.axs* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	/// <summary>
	/// Reinterprets the container start as an axs* slot; no data moves.
	/// </summary>
	internal static Native.axs** CastToAxsArray(Native.NativeBlock24Part08* a)
	{
		return (Native.axs**)a;
	}
	internal static Native.bzh* CastToBzhContainer(Native.NativeBlock24Part08* a)
	{
		return (Native.bzh*)a;
	}
	internal static HGM_ReferencePoint* ReadReferencePointValue(Native.ayx* a)
	{
		return *(HGM_ReferencePoint**)a;
	}
	/// <summary>
	/// Returns the middle argument A_0, not the first; _Al is not read.
	/// </summary>
	internal static Native.bzi* ReturnPoint3DContainer(Native.bzi* _Al, Native.bzi* A_0, Native.NilTag A_1)
	{
		return A_0;
	}
	internal static HGM_Point3D** CastToPoint3DPtrArray(Native.bzk* a)
	{
		return (HGM_Point3D**)a;
	}
	internal static Native.bzi* CastToBziContainer(Native.bzk* a)
	{
		return (Native.bzi*)a;
	}
	internal static Native.NativeBlock8Part22* CopyPoint3DIterator(Native.bze* a, Native.NativeBlock8Part22* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}
	internal static Native.NativeBlock24Part123* CastToBzlContainer(Native.ContainerBzf* a)
	{
		return (Native.NativeBlock24Part123*)a;
	}
	internal static Native.bzh* CastToBzhFromBzm(Native.bzm* a)
	{
		return (Native.bzh*)a;
	}
	internal static void DiscardIteratorPair(Native.NativeBlock8Part54* a, Native.NativeBlock8Part54* A_0)
	{
		return;
	}
	internal static Native.NativeBlock8Part54* InitIteratorFromRefB(Native.NativeBlock8Part54* a, Native.axs* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	/// <summary>
	/// Passes the address, the count and a 16-byte element size to adbm, matching the stride used
	/// by the axs iterators.
	/// </summary>
	internal static void DeallocateReferenceArray(Native.bzn* a, Native.axs* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 16ul);
	}
	internal static Native.bzn* CastToBznContainer(Native.NativeBlock24Part08* a)
	{
		return (Native.bzn*)a;
	}
	internal static void ResetAxsContainer(Native.NativeBlock24Part08* a)
	{
	}
	internal static Native.bzi* CastToBziFromBzp(Native.bzp* a)
	{
		return (Native.bzi*)a;
	}
	internal static Native.NativeBlock8Part22* InitPoint3DIterator(Native.NativeBlock8Part22* a, HGM_Point3D* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	internal static Native.bzr* ReturnPoint3DAllocator(Native.bzr* a, Native.bzr* _Al)
	{
		return a;
	}
	/// <summary>
	/// Releases HGM_Point3D storage through adbm with the 48-byte size that AllocatePoint3DArray
	/// also uses.
	/// </summary>
	internal static void DeallocatePoint3DArray(Native.bzi* a, HGM_Point3D* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 48ul);
	}
	/// <summary>
	/// Passes _Count and a 48-byte element size to adbl. GetMaxPoint3DCount bounds _Count so that
	/// _Count times 48 stays within a ulong.
	/// </summary>
	internal static HGM_Point3D* AllocatePoint3DArray(Native.bzi* a, ulong _Count)
	{
		return (HGM_Point3D*)adbl(_Count, 48ul, true);
	}
	internal static HGM_Point3D** CastToPoint3DPtrPtr(Native.bzk* a)
	{
		return (HGM_Point3D**)a;
	}
	internal static Native.NativeBlock24Part103* CastToBzsContainer(Native.bzk* a)
	{
		return (Native.NativeBlock24Part103*)a;
	}
	internal static Native.NativeBlock24Part103* CastToBzsContainerAlt(Native.bzk* a)
	{
		return (Native.NativeBlock24Part103*)a;
	}
	internal static Native.bzi* CastToBziContainerAlt(Native.bzk* a)
	{
		return (Native.bzi*)a;
	}
	internal static void ResetPoint3DContainer(Native.bzk* a)
	{
	}
	internal static void ClearPoint3DRange(Native.bze* a, HGM_Point3D* _First, HGM_Point3D* _Last)
	{
	}
	/// <summary>
	/// ulong.MaxValue divided by 48, rounded down: the largest count whose byte size at 48 bytes
	/// per element does not overflow.
	/// </summary>
	internal static ulong GetMaxPoint3DCount(Native.bze* a)
	{
		return 384307168202282325UL;
	}
	internal static Native.NativeBlock24Part123* CastToBzlFromBzt(Native.SelectedItemSource* a)
	{
		return (Native.NativeBlock24Part123*)a;
	}
	internal static Native.bzn* CastToBznFromBzm(Native.bzm* a)
	{
		return (Native.bzn*)a;
	}
	internal static void DeallocateAxsArray(Native.bzu* a, Native.axs* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 16ul);
	}
	internal static Native.NativeBlock24Part103* CastToBzsFromBzp(Native.bzp* a)
	{
		return (Native.NativeBlock24Part103*)a;
	}
	internal static Native.NativeBlock24Part103* CastToBzsFromBzpAlt(Native.bzp* a)
	{
		return (Native.NativeBlock24Part103*)a;
	}
	internal static Native.bzi* CastToBziFromBzpAlt(Native.bzp* a)
	{
		return (Native.bzi*)a;
	}
	internal static ulong GetMaxPoint3DCountAlt(Native.bzi* _Al, Native.NilTag A_0)
	{
		return 384307168202282325UL;
	}
	internal static HGM_Point3D* AllocatePoint3DBuffer(Native.bzr* a, ulong _Count)
	{
		return (HGM_Point3D*)adbl(_Count, 48ul, true);
	}
	internal static void DeallocatePoint3DBuffer(Native.bzr* a, HGM_Point3D* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 48ul);
	}
	/// <summary>
	/// Returns a without reading _Right, so nothing is copied between the two allocator values.
	/// </summary>
	internal static Native.bzr* AssignPoint3DAllocator(Native.bzr* a, Native.bzr* _Right)
	{
		return a;
	}
	internal static ulong GetMaxAllocatorCount(Native.bzr* _Al)
	{
		return 384307168202282325UL;
	}
	internal static ulong GetMaxAllocatorSize(Native.bzr* a)
	{
		return 384307168202282325UL;
	}
	/// <summary>
	/// Forwards the source range and the destination to aeqb, passing a reinterpreted as bzi, and
	/// returns aeqb's result.
	/// </summary>
	internal static HGM_Point3D* CopyPoint3DRange(Native.bze* a, Native.NativeBlock8Part22 _First, Native.NativeBlock8Part22 _Last, HGM_Point3D* _Ptr)
	{
		return aeqb(_First, _Last, _Ptr, (Native.bzi*)a);
	}
	internal static HGM_Base** ReturnBasePtrThird(HGM_Base** _Val)
	{
		return _Val;
	}
	internal static HGM_Base** ReturnBasePtrFourth(HGM_Base** _Arg)
	{
		return _Arg;
	}
	internal static void CopyBaseIfNotNullFifth(Native.AllocatorBhj* a, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static Native.bzi* AssignPoint3DContainer(Native.bzi* a, Native.bzr* _Right)
	{
		return a;
	}
	internal static void DestroyPoint3DRange(HGM_Point3D* _First, HGM_Point3D* _Last, Native.bzi* _Al)
	{
	}
	/// <summary>
	/// Reinterprets both operands as xl and forwards them to aepr.
	/// </summary>
	internal static void AssignXhFromRight(Native.xh* a, Native.xh* _Right)
	{
		aepr((Native.xl*)a, (Native.xl*)_Right);
	}
	internal static Native.xh* ReturnXhArg(Native.xh* _Arg)
	{
		return _Arg;
	}
	internal static Native.bzi* ReturnPoint3DArg(Native.bzi* _Arg)
	{
		return _Arg;
	}
	internal static void CopyBhlBaseIfNotNullD(Native.AllocatorBhl* _Al, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static Native.bzr* ReturnAllocatorArg(Native.bzr* _Arg)
	{
		return _Arg;
	}
	internal static void DestroyPoint3DWithPolicy(HGM_Point3D* _First, HGM_Point3D* _Last, Native.bzi* A_2, Native.AllocatorPc A_3)
	{
	}
	internal static Native.xl* ReturnXlArg(Native.xl* _Arg)
	{
		return _Arg;
	}
	internal static Native.bzi* ReturnPoint3DContainerAlt(Native.bzi* a, Native.bzi* _Right)
	{
		return a;
	}
	internal static HGM_Point3D* ReturnPoint3DSource(HGM_Point3D* _Src)
	{
		return _Src;
	}
	/// <summary>
	/// Stores _Src through _Dest and returns _Dest.
	/// </summary>
	internal static HGM_Point3D** StorePoint3DRef(HGM_Point3D** _Dest, HGM_Point3D* _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}
	internal static void CopyBhlBaseIfNotNullE(Native.AllocatorBhl* a, HGM_Base** _Ptr, HGM_Base** _Val)
	{
		if (_Ptr != null)
			*_Ptr = *_Val;
	}
	internal static Native.axs* ReturnAxsPtr(Native.axs* _Ptr)
	{
		return _Ptr;
	}
	internal static Native.bzi* ReturnPoint3DArgAlt(Native.bzi* _Arg)
	{
		return _Arg;
	}
	internal static HGM_Point3D* ReadPoint3DRef(Native.NativeBlock8Part22* a)
	{
		return *(HGM_Point3D**)a;
	}
	internal static HGM_Point3D* ReturnPoint3DPtr(HGM_Point3D* _Ptr)
	{
		return _Ptr;
	}
	/// <summary>
	/// Builds a point at _Ptr from _Val through atug inside try/finally. The flag is set only after
	/// atug returns, so if atug throws, the finally block calls delete with _Result and _Ptr before
	/// the exception propagates. A null _Ptr skips construction but still sets the flag, so delete
	/// is not called.
	/// </summary>
	internal static void ConstructPoint3DSafely(Native.bzi* a, HGM_Point3D* _Ptr, HGM_Point3D* _Val)
	{
		HGM_Point3D* _Result = _Ptr;
		bool tempInternalVariable1 = false;
		try
		{
			if (_Ptr != null)
			{
				atug(_Ptr, _Val);
			}
			tempInternalVariable1 = true;
		}
		finally
		{
			if (!tempInternalVariable1)
			{
				delete((void*)_Result, (void*)_Ptr);
			}
		}
	}
	internal static HGM_Point3D* ReturnPoint3DArgAlt2(HGM_Point3D* _Arg)
	{
		return _Arg;
	}
	/// <summary>
	/// Same guarded construction as ConstructPoint3DSafely, with the allocator typed as bzr.
	/// </summary>
	internal static void ConstructPoint3DWithAllocator(Native.bzr* _Al, HGM_Point3D* _Ptr, HGM_Point3D* _Val)
	{
		HGM_Point3D* _Result = _Ptr;
		bool tempInternalVariable1 = false;
		try
		{
			if (_Ptr != null)
			{
				atug(_Ptr, _Val);
			}
			tempInternalVariable1 = true;
		}
		finally
		{
			if (!tempInternalVariable1)
			{
				delete((void*)_Result, (void*)_Ptr);
			}
		}
	}
	internal static void ConstructPoint3DSafelyAlt(Native.bzr* a, HGM_Point3D* _Ptr, HGM_Point3D* _Val)
	{
		HGM_Point3D* _Result = _Ptr;
		bool tempInternalVariable1 = false;
		try
		{
			if (_Ptr != null)
			{
				atug(_Ptr, _Val);
			}
			tempInternalVariable1 = true;
		}
		finally
		{
			if (!tempInternalVariable1)
			{
				delete((void*)_Result, (void*)_Ptr);
			}
		}
	}
	internal static NativeLayouts.Group18.NativeRecord104* StoreCanvasBinding(NativeLayouts.Group18.NativeRecord104* a, IHGM_Canvas* b)
	{
		*(long*)a = (long)b;
		return a;
	}
	/// <summary>
	/// Same Escape (27) and Delete (46) filter as HandleAngleDistanceKey, forwarding the key code
	/// to aerw.
	/// </summary>
	internal static void HandleDiameterDistanceKey(DiameterDistancePluginNative* a, int keyCode, bool* stopPropagate, bool altPressed, bool shiftPressed, bool ctrlPressed)
	{
		if (keyCode == 27 || keyCode == 46)
		{
			aerw(a, keyCode);
		}
	}
	/// <summary>
	/// First sets the plugin's dimension style to Aligned through aesk, then passes the dimension,
	/// viewed as HGM_Base, to atsr.
	/// </summary>
	internal static void ApplyDistanceDimension(DistancePluginNative* a, HGM_Dimension* dimension)
	{
		aesk(a, DistancePluginNative.DIMENSION_STYLE.Aligned);
		atsr((HGM_Base*)dimension);
	}
	/// <summary>
	/// The negation of IsEqualToCString: true whenever aeij returns anything other than 0.
	/// </summary>
	internal static bool IsNotEqualToCString(Native.ga* _Left, sbyte* _Right)
	{
		bool resultOfUnaryOperation = (aeij(_Left, _Right) != 0);
		return resultOfUnaryOperation;
	}
	internal static void HandleAluminiumSheetVector(DrawAluminiumSheetPluginNative* a, Layouts.PackedVectorSet* pointOnScene)
	{
	}
	/// <summary>
	/// Returns true whatever the plugin's state.
	/// </summary>
	internal static bool CanAluminiumSheetDraw(DrawAluminiumSheetPluginNative* a)
	{
		return true;
	}
	/// <summary>
	/// Runs ahxq on the object, then frees its 88 bytes only when bit 0 of __flags is set. Example:
	/// __flags 1 runs ahxq and frees, while 0 or 2 runs ahxq only. The pointer is returned either
	/// way, so after a freeing call it must not be dereferenced.
	/// </summary>
	internal static void* DisposeHelpDimensionPairs(HelpDimensionPairs* a, uint __flags)
	{
		ahxq(a);
		if ((__flags & 1u) != 0u)
			delete((void*)a, 88ul);
		return (void*)a;
	}
	/// <summary>
	/// Stores the plugin address in the record's first 8 bytes and returns the record for chaining.
	/// </summary>
	internal static NativeLayouts.Group35.NativeRecord122* BindAluminiumSheetHandle(NativeLayouts.Group35.NativeRecord122* a, DrawAluminiumSheetPluginNative* _This)
	{
		*(long*)a = (long)_This;
		return a;
	}
	internal static NativeLayouts.Group35.NativeRecord123* BindAluminiumSheetHandleB(NativeLayouts.Group35.NativeRecord123* a, DrawAluminiumSheetPluginNative* _This)
	{
		*(long*)a = (long)_This;
		return a;
	}
	internal static NativeLayouts.Group35.NativeRecord124* BindAluminiumSheetHandleC(NativeLayouts.Group35.NativeRecord124* a, DrawAluminiumSheetPluginNative* _This)
	{
		*(long*)a = (long)_This;
		return a;
	}
	internal static void HandleAluminiumSheetPoint(DrawAluminiumSheetPluginNative* a, HGM_Point3D* pointOnScene)
	{
	}
	internal static void ClearAluSegmentContainer(Native.cga* a)
	{
		aevo(a);
	}
	internal static void ClearCgrContainer(Native.cfw* a)
	{
		aeyk((Native.cgr*)a);
	}
	/// <summary>
	/// Indexes native AluSegment storage with an 84-byte stride by reading the base from a and
	/// adding _Pos times 84. Example: _Pos 2 gives base + 168. There is no bounds check.
	/// </summary>
	internal static AluSegment* GetAluSegmentAt(Native.cgb* a, ulong _Pos)
	{
		return (AluSegment*)(*(long*)a + (long)(_Pos * 84ul));
	}
	internal static void ResetAluSegmentList(Native.cgb* a)
	{
		aewl(a);
	}
	internal static void ClearCguContainer(Native.cfv* a)
	{
		aezh((Native.cgu*)a);
	}
	internal static void ResetCgcContainer(Native.RangeCgc* a)
	{
		aewr(a);
	}
	/// <summary>
	/// Uses an 8-byte stride from the base address stored in a. Example: _Pos 5 gives base + 40.
	/// There is no bounds check.
	/// </summary>
	internal static Layouts.PackedVectorSet* GetGlmKaAt(Native.cge* a, ulong _Pos)
	{
		return (Layouts.PackedVectorSet*)(*(long*)a + (long)(_Pos * 8ul));
	}
	internal static void ResetGlmKaContainer(Native.cge* a)
	{
		aexe(a);
	}
	/// <summary>
	/// Compares only the addresses the two iterators hold.
	/// </summary>
	internal static bool IsCgfIteratorNotEqual(Native.NativeBlock8Part49* a, Native.NativeBlock8Part49* _Right)
	{
		bool resultOfUnaryOperation = (*(long*)a != *(long*)_Right);
		return resultOfUnaryOperation;
	}
	/// <summary>
	/// Moves the iterator forward by one 64-byte cgh element.
	/// </summary>
	internal static Native.NativeBlock8Part88* AdvanceCggIterator(Native.NativeBlock8Part88* a)
	{
		*(long*)a = *(long*)a + 64;
		return a;
	}
	internal static Native.cgh* GetCggTarget(Native.NativeBlock8Part88* a)
	{
		return *(Native.cgh**)a;
	}
	/// <summary>
	/// Copies the position held at a into _Right and returns _Right.
	/// </summary>
	internal static Native.NativeBlock8Part88* CopyCggIterator(Native.cgi* a, Native.NativeBlock8Part88* _Right)
	{
		*(long*)_Right = *(long*)a;
		return _Right;
	}
	internal static void ClearCgiContainer(Native.cgi* a)
	{
		aexu(a);
	}
	/// <summary>
	/// Returns the second argument _Al; a is not read.
	/// </summary>
	internal static Native.cgo* ReturnCgoArg(Native.cgo* a, Native.cgo* _Al, Native.NilTag A_0)
	{
		return _Al;
	}
	internal static H_PartsList_SelectedPart*** CastToSelectedPartGrid(Native.cgq* a)
	{
		return (H_PartsList_SelectedPart***)a;
	}
	internal static H_PartsList_SelectedPart*** CastToSelectedPartGridAlt(Native.cgq* a)
	{
		return (H_PartsList_SelectedPart***)a;
	}
	internal static Native.cgo* CastToCgoFromCgq(Native.cgq* a)
	{
		return (Native.cgo*)a;
	}
	internal static Native.NativeBlock8Part28* CopyCfsIterator(Native.cga* a, Native.NativeBlock8Part28* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}
	internal static void ClearCgrContainerAlt(Native.cgr* a)
	{
		aeyk(a);
	}
	/// <summary>
	/// Returns the second argument b; a is not read.
	/// </summary>
	internal static Native.azz* ReturnAzzArg(Native.azz* a, Native.azz* b, Native.NilTag A_0)
	{
		return b;
	}
	internal static H_Point3D** CastToPoint3DPtrGrid(Native.azx* a)
	{
		return (H_Point3D**)a;
	}
	internal static Native.azz* CastToAzzContainer(Native.azx* a)
	{
		return (Native.azz*)a;
	}
	internal static void ResetAzxContainer(Native.azx* a)
	{
	}
	internal static void ClearH3DRange(Native.ays* a, H_Point3D* _First, H_Point3D* _Last)
	{
	}
	internal static Native.NativeBlock8Part30* CopyAvoIterator(Native.ays* a, Native.NativeBlock8Part30* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}
	internal static AluSegment* ReadAluSegmentRef(Native.NativeBlock8Part57* a)
	{
		return *(AluSegment**)a;
	}
	internal static AluSegment** CastToAluSegmentPtrArray(Native.cgt* a)
	{
		return (AluSegment**)a;
	}
	internal static AluSegment** CastToAluSegmentPtrArrayAlt(Native.cgt* a)
	{
		return (AluSegment**)a;
	}
	internal static void ClearCguContainerAlt(Native.cgu* a)
	{
		aezh(a);
	}
	/// <summary>
	/// Moves the iterator backwards by _Off 8-byte elements, because the offset is multiplied by
	/// −8. Example: _Off 3 subtracts 24, and a negative _Off moves it forward.
	/// </summary>
	internal static Native.NativeBlock8Part86* OffsetGlmKaIterator(Native.NativeBlock8Part86* a, long _Off)
	{
		*(long*)a = *(long*)a + _Off * -8L;
		return a;
	}
	internal static Layouts.PackedVectorSet* GetGlmKaIteratorTarget(Native.NativeBlock8Part86* a)
	{
		return *(Layouts.PackedVectorSet**)a;
	}
	/// <summary>
	/// Stores the element address in the iterator; _Pvector is not read.
	/// </summary>
	internal static Native.NativeBlock8Part86* InitGlmKaIterator(Native.NativeBlock8Part86* a, Layouts.PackedVectorSet* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	internal static Native.cgw* ReturnCgwArg(Native.cgw* a, Native.cgw* b, Native.NilTag A_0)
	{
		return b;
	}
	internal static Layouts.PackedVectorSet** CastToGlmKaPtrArray(Native.NativeBlock24Part01* a)
	{
		return (Layouts.PackedVectorSet**)a;
	}
	internal static Layouts.PackedVectorSet** CastToGlmKaPtrArrayAlt(Native.NativeBlock24Part01* a)
	{
		return (Layouts.PackedVectorSet**)a;
	}
	internal static Native.NativeBlock24Part131* CastToCgzContainer(Native.NativeBlock24Part01* a)
	{
		return (Native.NativeBlock24Part131*)a;
	}
	internal static Native.cgw* CastToCgwContainer(Native.NativeBlock24Part01* a)
	{
		return (Native.cgw*)a;
	}
	internal static Native.cgw* CastToCgwContainerAlt(Native.NativeBlock24Part01* a)
	{
		return (Native.cgw*)a;
	}
	internal static void ResetCgyContainer(Native.NativeBlock24Part01* a)
	{
	}
	internal static void DiscardGlmKaPair(Native.cge* a, Layouts.PackedVectorSet* A_0, Layouts.PackedVectorSet* A_1)
	{
	}
	internal static void ClearGlmKaSpan(Native.cge* a, Layouts.PackedVectorSet* _First, Layouts.PackedVectorSet* _Last)
	{
	}
	internal static Native.NativeBlock8Part47* CopyCfgIterator(Native.cge* a, Native.NativeBlock8Part47* b)
	{
		*(long*)b = *(long*)a;
		return b;
	}
	internal static bool IsCgfIteratorEqual(Native.NativeBlock8Part49* a, Native.NativeBlock8Part49* _Right)
	{
		bool resultOfUnaryOperation = (*(long*)a == *(long*)_Right);
		return resultOfUnaryOperation;
	}
	/// <summary>
	/// Same 64-byte forward step as AdvanceCggIterator, for the other iterator type.
	/// </summary>
	internal static Native.NativeBlock8Part49* AdvanceCgfIterator(Native.NativeBlock8Part49* a)
	{
		*(long*)a = *(long*)a + 64;
		return a;
	}
	internal static Native.cgh* GetCgfTarget(Native.NativeBlock8Part49* a)
	{
		return *(Native.cgh**)a;
	}
	/// <summary>
	/// Stores the cgh element address in the iterator's first 8 bytes; _Pvector is not read.
	/// </summary>
	internal static Native.NativeBlock8Part88* InitCggIteratorFromCgh(Native.NativeBlock8Part88* a, Native.cgh* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	internal static Native.cgh** CastToCghPtrArray(Native.NativeBlock24Part03* a)
	{
		return (Native.cgh**)a;
	}
	internal static Native.NativeBlock24Part133* CastToChbContainer(Native.NativeBlock24Part03* a)
	{
		return (Native.NativeBlock24Part133*)a;
	}
	internal static void ResetChaContainer(Native.NativeBlock24Part03* a)
	{
	}
	internal static Native.cgo* CastToCgoFromChe(Native.che* a)
	{
		return (Native.cgo*)a;
	}
	internal static Native.NativeBlock8Part28* InitCfsIterator(Native.NativeBlock8Part28* a, H_PartsList_SelectedPart** _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	internal static Native.chg* ReturnChgArg(Native.chg* a, Native.chg* _Al)
	{
		return a;
	}
	/// <summary>
	/// Releases 8-byte H_PartsList_SelectedPart* slots through adbm; AllocateSelectedPartArray
	/// requests the same element size.
	/// </summary>
	internal static void DeallocateSelectedPartArray(Native.cgo* a, H_PartsList_SelectedPart** _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 8ul);
	}
	internal static H_PartsList_SelectedPart** AllocateSelectedPartArray(Native.cgo* a, ulong _Count)
	{
		return (H_PartsList_SelectedPart**)adbl(_Count, 8ul, true);
	}
	internal static Native.NativeBlock24Part109* CastToChhContainer(Native.cgq* a)
	{
		return (Native.NativeBlock24Part109*)a;
	}
	internal static Native.NativeBlock24Part109* CastToChhContainerAlt(Native.cgq* a)
	{
		return (Native.NativeBlock24Part109*)a;
	}
	internal static Native.cgo* CastToCgoFromCgqAlt(Native.cgq* a)
	{
		return (Native.cgo*)a;
	}
	internal static void ResetCgqContainer(Native.cgq* a)
	{
	}
	internal static void ClearSelectedPartRange(Native.cga* a, H_PartsList_SelectedPart** _First, H_PartsList_SelectedPart** _Last)
	{
	}
	/// <summary>
	/// ulong.MaxValue divided by 8, matching the 8-byte slots requested by
	/// AllocateSelectedPartArray.
	/// </summary>
	internal static ulong GetMaxSelectedPartCount(Native.cga* a)
	{
		return 2305843009213693951UL;
	}
	/// <summary>
	/// Returns the same address as an untyped pointer.
	/// </summary>
	internal static void* GetCgrVoidPointer(Native.cgr* a)
	{
		return (void*)a;
	}
	internal static Native.azz* CastToAzzFromBar(Native.bar* a)
	{
		return (Native.azz*)a;
	}
	internal static Native.NativeBlock8Part30* InitAvoIterator(Native.NativeBlock8Part30* a, H_Point3D* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	internal static Native.bbf* ReturnBbfArg(Native.bbf* a, Native.bbf* b)
	{
		return a;
	}
	/// <summary>
	/// Releases H_Point3D storage through adbm with the 32-byte element size that AllocateH3DArray
	/// also uses.
	/// </summary>
	internal static void DeallocateH3DArray(Native.azz* _Al, H_Point3D* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 32ul);
	}
	internal static H_Point3D* AllocateH3DArray(Native.azz* _Al, ulong _Count)
	{
		return (H_Point3D*)adbl(_Count, 32ul, true);
	}
	internal static H_Point3D** CastToH3DPtrGrid(Native.azx* a)
	{
		return (H_Point3D**)a;
	}
	internal static Native.NativeBlock24Part111* CastToAzyContainer(Native.azx* a)
	{
		return (Native.NativeBlock24Part111*)a;
	}
	internal static Native.NativeBlock24Part111* CastToAzyContainerAlt(Native.azx* a)
	{
		return (Native.NativeBlock24Part111*)a;
	}
	internal static Native.azz* CastToAzzFromAzx(Native.azx* a)
	{
		return (Native.azz*)a;
	}
	/// <summary>
	/// ulong.MaxValue divided by 32, matching the 32-byte H_Point3D elements requested by
	/// AllocateH3DArray.
	/// </summary>
	internal static ulong GetMaxH3DCount(Native.ays* a)
	{
		return 576460752303423487UL;
	}
	internal static AluSegment* ReadAluSegmentPtr(Native.NativeBlock8Part15* a)
	{
		return *(AluSegment**)a;
	}
	/// <summary>
	/// Moves the iterator backwards by _Off 84-byte AluSegment elements. Example: _Off 2 subtracts
	/// 168, and a negative _Off moves it forward by the same amount.
	/// </summary>
	internal static Native.NativeBlock8Part57* OffsetAluSegmentIterator(Native.NativeBlock8Part57* a, long _Off)
	{
		*(long*)a = *(long*)a + _Off * -84L;
		return a;
	}
	internal static Native.NativeBlock8Part57* InitAluSegmentIterator(Native.NativeBlock8Part57* a, AluSegment* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}
	/// <summary>
	/// Releases AluSegment storage with the same 84-byte element size that GetAluSegmentAt uses for
	/// indexing.
	/// </summary>
	internal static void DeallocateAluSegmentArray(Native.chn* a, AluSegment* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 84ul);
	}
	internal static Native.NativeBlock24Part96* CastToChpContainer(Native.cgt* a)
	{
		return (Native.NativeBlock24Part96*)a;
	}
	internal static Native.NativeBlock24Part96* CastToChpContainerAlt(Native.cgt* a)
	{
		return (Native.NativeBlock24Part96*)a;
	}
	/// <summary>
	/// Reinterprets the cgt container address as chn without moving any data.
	/// </summary>
	internal static Native.chn* CastToChnContainer(Native.cgt* a)
	{
		return (Native.chn*)a;
	}
	internal static void ResetAluSegmentPtrArray(Native.cgt* a)
	{
	}
	internal static void ClearAluSegmentRange(Native.cgb* a, AluSegment* _First, AluSegment* _Last)
	{
	}
}
