/*
 * Bridges native group records to managed transform and comparer helpers through small static
 * shims that keep no shared state and need no call order. Pass methods hand their pointer argument
 * back unchanged. Group methods either forward a record, an output or input vector and a hot point
 * to a short-named routine, or read the record's first 64 bits and call ResizeGroup or RotateGroup
 * with a fixed pair of indices. Output-buffer variants write into caller memory and return that
 * same pointer. Accept methods return true as a one-byte boolean, and each is followed by a
 * PassResult method that returns its result pointer untouched.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS8618, CS9193, CS0108
internal unsafe partial class Module1
{
	/// <summary>
	/// Fills a caller-owned PackedVectorSet by handing the record, the destination and the hot
	/// point to aitg, then returns the same destination pointer, so no memory is allocated here and
	/// the returned pointer always equals result.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyRotationTarget(Layouts.PackedVectorSet* result, NativeLayouts.Group10.NativeRecord069* _Obj, HotPoint* hotPoint)
	{
		// The record goes first and the destination second, the reverse of this method's own
		// parameter order; aitg receives them by position, so swapping them would pass the wrong
		// pointer to each slot.
		aitg(_Obj, result, hotPoint);
		// The caller owns result and must keep it valid for as long as it reads the returned
		// pointer.
		return result;
	}

	/// <summary>
	/// Identity conversion: the record pointer comes back exactly as given, with no null check and
	/// no copy, so a null argument yields null.
	/// </summary>
	internal static unsafe NativeLayouts.Group10.NativeRecord074* PassResizeHandleDxb(NativeLayouts.Group10.NativeRecord074* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Resize entry for NativeRecord074: reads the record's leading 64-bit value and resizes with
	/// the fixed index pair 2 and 0.
	/// </summary>
	internal static unsafe void ResizeGroupDxb(NativeLayouts.Group10.NativeRecord074* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		// The vector is copied by value before the call, so ResizeGroup works on a snapshot; later
		// writes through vector do not reach it. vector must be non-null for this dereference.
		Layouts.PackedVectorSet local = *vector;
		// The cast reads the first eight bytes of the record as a long, so _Obj must be non-null
		// and point to at least eight readable bytes. In every ResizeGroup and RotateGroup call
		// here, the second index equals the first plus two, modulo four: 2 gives 0, 3 gives 1, 0
		// gives 2, 1 gives 3.
		ResizeGroup(*(long*)_Obj, local, 2, 0);
	}

	/// <summary>
	/// Identity for NativeRecord068, with the same contract as the other Pass methods.
	/// </summary>
	internal static unsafe NativeLayouts.Group10.NativeRecord068* PassApplyHandleDxa(NativeLayouts.Group10.NativeRecord068* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same shape as ApplyRotationTarget, for NativeRecord068: the destination is filled through
	/// aitk and then returned.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxaToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group10.NativeRecord068* _Obj, HotPoint* hotPoint)
	{
		// The record goes first and the destination second, the same order aitg uses.
		aitk(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for NativeRecord071; the pointer is returned as given.
	/// </summary>
	internal static unsafe NativeLayouts.Group10.NativeRecord071* PassResizeHandleDxd(NativeLayouts.Group10.NativeRecord071* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Resize entry for NativeRecord071. It matches ResizeGroupDxb except for the index pair 3 and
	/// 1.
	/// </summary>
	internal static unsafe void ResizeGroupDxd(NativeLayouts.Group10.NativeRecord071* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		// A snapshot copy of the vector, as in ResizeGroupDxb.
		Layouts.PackedVectorSet local = *vector;
		// Worked example: if the record's first eight bytes hold the value 16, the call becomes
		// ResizeGroup(16, copy, 3, 1).
		ResizeGroup(*(long*)_Obj, local, 3, 1);
	}

	/// <summary>
	/// Identity for NativeRecord067.
	/// </summary>
	internal static unsafe NativeLayouts.Group10.NativeRecord067* PassApplyHandleDxc(NativeLayouts.Group10.NativeRecord067* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Output-buffer form for NativeRecord067: aito writes into result, and the same pointer is
	/// returned.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxcToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group10.NativeRecord067* _Obj, HotPoint* hotPoint)
	{
		// Record first, destination second, hot point last, as in every buffer-filling shim here.
		aito(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for the Group12 record NativeRecord087.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord087* PassRotateHandleDxf(NativeLayouts.Group12.NativeRecord087* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Rotate counterpart of the resize shims: the leading long of NativeRecord087 and a copy of
	/// the vector go to RotateGroup with the pair 0 and 2.
	/// </summary>
	internal static unsafe void RotateGroupDxf(NativeLayouts.Group12.NativeRecord087* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		// The by-value copy decouples RotateGroup from the caller's vector storage.
		Layouts.PackedVectorSet local = *vector;
		// _Obj needs at least eight readable bytes at its start. Among the four RotateGroup calls
		// here, the first index is 0, 1, 2 and 3 once each.
		RotateGroup(*(long*)_Obj, local, 0, 2);
	}

	/// <summary>
	/// Identity for NativeRecord090.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord090* PassApplyRotateHandleDxe(NativeLayouts.Group12.NativeRecord090* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Fills result through aitt for NativeRecord090 and returns the caller's buffer.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxeToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group12.NativeRecord090* _Obj, HotPoint* hotPoint)
	{
		// The argument order is record, destination, hot point.
		aitt(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for NativeRecord092.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord092* PassRotateHandleDxh(NativeLayouts.Group12.NativeRecord092* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Rotate entry for NativeRecord092 using the pair 1 and 3.
	/// </summary>
	internal static unsafe void RotateGroupDxh(NativeLayouts.Group12.NativeRecord092* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		Layouts.PackedVectorSet local = *vector;
		// Worked example: a leading long of 5 gives RotateGroup(5, copy, 1, 3).
		RotateGroup(*(long*)_Obj, local, 1, 3);
	}

	/// <summary>
	/// Identity for NativeRecord089.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord089* PassApplyRotateHandleDxg(NativeLayouts.Group12.NativeRecord089* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Output-buffer form for NativeRecord089, filled by aitx.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxgToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group12.NativeRecord089* _Obj, HotPoint* hotPoint)
	{
		// result must point to writable PackedVectorSet storage before the call.
		aitx(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for NativeRecord094.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord094* PassRotateHandleDxj(NativeLayouts.Group12.NativeRecord094* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Rotate entry for NativeRecord094 with the pair 2 and 0, the same constants ResizeGroupDxb
	/// passes to ResizeGroup.
	/// </summary>
	internal static unsafe void RotateGroupDxj(NativeLayouts.Group12.NativeRecord094* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		Layouts.PackedVectorSet local = *vector;
		// The same precondition holds: the first eight bytes of _Obj are read as a long.
		RotateGroup(*(long*)_Obj, local, 2, 0);
	}

	/// <summary>
	/// Identity for NativeRecord093.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord093* PassApplyRotateHandleDxi(NativeLayouts.Group12.NativeRecord093* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Output-buffer form for NativeRecord093, filled by aiub.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxiToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group12.NativeRecord093* _Obj, HotPoint* hotPoint)
	{
		// The destination comes second, so result is written through rather than read.
		aiub(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for NativeRecord091.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord091* PassRotateHandleDxl(NativeLayouts.Group12.NativeRecord091* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Rotate entry for NativeRecord091 with the pair 3 and 1, the same constants as
	/// ResizeGroupDxd.
	/// </summary>
	internal static unsafe void RotateGroupDxl(NativeLayouts.Group12.NativeRecord091* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		Layouts.PackedVectorSet local = *vector;
		// The vector copy is taken before this call, so the snapshot is fixed once RotateGroup
		// starts.
		RotateGroup(*(long*)_Obj, local, 3, 1);
	}

	/// <summary>
	/// Identity for NativeRecord088.
	/// </summary>
	internal static unsafe NativeLayouts.Group12.NativeRecord088* PassApplyRotateHandleDxk(NativeLayouts.Group12.NativeRecord088* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Output-buffer form for NativeRecord088, filled by aiuf; this closes the Group12 methods.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxkToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group12.NativeRecord088* _Obj, HotPoint* hotPoint)
	{
		// Returns through the caller's buffer, as the other buffer forms do.
		aiuf(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for the Group11 record NativeRecord075.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord075* PassReleaseHandleDxo(NativeLayouts.Group11.NativeRecord075* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Unlike the buffer forms, this void form takes the vector as input: the structure is
	/// dereferenced and passed by value to aiuh, and nothing is returned.
	/// </summary>
	internal static unsafe void ReleaseDxoFromGroup(NativeLayouts.Group11.NativeRecord075* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		// *vector copies the whole PackedVectorSet at the call, so vector must be non-null, and
		// aiuh cannot change the caller's copy through this argument.
		aiuh(_Obj, *vector, hotPoint);
	}

	/// <summary>
	/// Identity for NativeRecord083; the pointer comes back unchanged.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord083* PassHandleDxn(NativeLayouts.Group11.NativeRecord083* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Identity for NativeRecord084.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord084* PassReleaseHandleDxm(NativeLayouts.Group11.NativeRecord084* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Vector-less form: only the record and the hot point reach aiul, so no PackedVectorSet is
	/// copied or written.
	/// </summary>
	internal static unsafe void ReleaseDxm(NativeLayouts.Group11.NativeRecord084* _Obj, HotPoint* hotPoint)
	{
		// Both pointers are forwarded as given, with no check here.
		aiul(_Obj, hotPoint);
	}

	/// <summary>
	/// From here on, Group11 repeats a three-method cycle: a void form that takes a vector by
	/// value, a form that fills an output buffer, and a vector-less form, as in Dxr, Dxq, Dxp, then
	/// Dxu, Dxt, Dxs, then Dxx, Dxw, Dxv.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord076* PassApplyHandleDxr(NativeLayouts.Group11.NativeRecord076* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Vector-input form for NativeRecord076: the vector is copied into the aiun call.
	/// </summary>
	internal static unsafe void ApplyDxrToGroup(NativeLayouts.Group11.NativeRecord076* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		// Dereferencing vector here requires a non-null pointer to a complete PackedVectorSet.
		aiun(_Obj, *vector, hotPoint);
	}

	/// <summary>
	/// Identity for NativeRecord085.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord085* PassApplyHandleDxq(NativeLayouts.Group11.NativeRecord085* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Output-buffer form for NativeRecord085, filled by aiup and returned as given.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxqToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group11.NativeRecord085* _Obj, HotPoint* hotPoint)
	{
		// The destination pointer is both the second argument and the return value.
		aiup(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for NativeRecord086.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord086* PassReleaseHandleDxp(NativeLayouts.Group11.NativeRecord086* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Vector-less form for NativeRecord086, which forwards to aiur.
	/// </summary>
	internal static unsafe void ReleaseDxp(NativeLayouts.Group11.NativeRecord086* _Obj, HotPoint* hotPoint)
	{
		aiur(_Obj, hotPoint);
	}

	/// <summary>
	/// Identity for NativeRecord082.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord082* PassApplyHandleDxu(NativeLayouts.Group11.NativeRecord082* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Vector-input form for NativeRecord082: aiut receives a copy of *vector.
	/// </summary>
	internal static unsafe void ApplyDxuToGroup(NativeLayouts.Group11.NativeRecord082* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		aiut(_Obj, *vector, hotPoint);
	}

	/// <summary>
	/// Identity for NativeRecord077.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord077* PassApplyHandleDxt(NativeLayouts.Group11.NativeRecord077* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Output-buffer form for NativeRecord077, filled by aiuv.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxtToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group11.NativeRecord077* _Obj, HotPoint* hotPoint)
	{
		aiuv(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for NativeRecord081.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord081* PassReleaseHandleDxs(NativeLayouts.Group11.NativeRecord081* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Vector-less form for NativeRecord081, which forwards to aiux.
	/// </summary>
	internal static unsafe void ReleaseDxs(NativeLayouts.Group11.NativeRecord081* _Obj, HotPoint* hotPoint)
	{
		aiux(_Obj, hotPoint);
	}

	/// <summary>
	/// Identity for NativeRecord078.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord078* PassApplyHandleDxx(NativeLayouts.Group11.NativeRecord078* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Vector-input form for NativeRecord078: aiuz gets the structure by value.
	/// </summary>
	internal static unsafe void ApplyDxxToGroup(NativeLayouts.Group11.NativeRecord078* _Obj, Layouts.PackedVectorSet* vector, HotPoint* hotPoint)
	{
		aiuz(_Obj, *vector, hotPoint);
	}

	/// <summary>
	/// Identity for NativeRecord080.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord080* PassApplyHandleDxw(NativeLayouts.Group11.NativeRecord080* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Output-buffer form for NativeRecord080, filled by aivb; the caller keeps ownership of
	/// result.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ApplyDxwToGroup(Layouts.PackedVectorSet* result, NativeLayouts.Group11.NativeRecord080* _Obj, HotPoint* hotPoint)
	{
		aivb(_Obj, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Identity for NativeRecord079.
	/// </summary>
	internal static unsafe NativeLayouts.Group11.NativeRecord079* PassReleaseHandleDxv(NativeLayouts.Group11.NativeRecord079* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Vector-less form for NativeRecord079, which forwards to aivd; this ends the Group11 cycle.
	/// </summary>
	internal static unsafe void ReleaseDxv(NativeLayouts.Group11.NativeRecord079* _Obj, HotPoint* hotPoint)
	{
		aivd(_Obj, hotPoint);
	}

	/// <summary>
	/// The comparer pairs start here. Each Accept method returns true on every call, and neither
	/// span nor comparer is dereferenced, so null arguments do not fault. MarshalAs U1 makes the
	/// bool cross to native code as one byte, 1 for true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDtu(NativeLayouts.Group14.NativeRecord100* span, Native.Comparer comparer)
	{
		// The result does not depend on the contents of span.
		return true;
	}

	/// <summary>
	/// Each PassResult method returns result unchanged; nullValue is not read, so its contents have
	/// no effect on the returned pointer.
	/// </summary>
	internal static unsafe Native.ResultEvd* PassResultEvd(Native.ResultEvd* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Acceptance for NativeRecord098 in Group14, with the same constant result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDtt(NativeLayouts.Group14.NativeRecord098* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Hands back the ResultEvb pointer as given, null included.
	/// </summary>
	internal static unsafe Native.ResultEvb* PassResultEvb(Native.ResultEvb* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Last of the Group14 accept methods, for NativeRecord099.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDto(NativeLayouts.Group14.NativeRecord099* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEuz* PassResultEuz(Native.ResultEuz* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Group13 pairs start here. The same one-byte true result holds for NativeRecord097.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDtx(NativeLayouts.Group13.NativeRecord097* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Identity on the result pointer, with nullValue ignored.
	/// </summary>
	internal static unsafe Native.ResultEux* PassResultEux(Native.ResultEux* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Acceptance for NativeRecord095, unconditional.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDtw(NativeLayouts.Group13.NativeRecord095* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEuv* PassResultEuv(Native.ResultEuv* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Acceptance for NativeRecord096, the last of the Group13 pairs.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDtv(NativeLayouts.Group13.NativeRecord096* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEut* PassResultEut(Native.ResultEut* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Group04 pairs start here: seven records, each accepted with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDua(NativeLayouts.Group04.NativeRecord025* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Returns the ResultEur pointer unchanged; nothing is written through it.
	/// </summary>
	internal static unsafe Native.ResultEur* PassResultEur(Native.ResultEur* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDtz(NativeLayouts.Group04.NativeRecord026* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEup* PassResultEup(Native.ResultEup* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDty(NativeLayouts.Group04.NativeRecord024* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEun* PassResultEun(Native.ResultEun* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Acceptance for NativeRecord027 does not depend on the comparer's value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDub(NativeLayouts.Group04.NativeRecord027* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEul* PassResultEul(Native.ResultEul* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuc(NativeLayouts.Group04.NativeRecord029* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEuj* PassResultEuj(Native.ResultEuj* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDud(NativeLayouts.Group04.NativeRecord030* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEuh* PassResultEuh(Native.ResultEuh* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The last of the Group04 accept methods, for NativeRecord028.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDue(NativeLayouts.Group04.NativeRecord028* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEuf* PassResultEuf(Native.ResultEuf* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// A single pair for Group02's NativeRecord022, accepted unconditionally.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuf(NativeLayouts.Group02.NativeRecord022* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEud* PassResultEud(Native.ResultEud* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// A single pair for Group03's NativeRecord023, accepted unconditionally.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDug(NativeLayouts.Group03.NativeRecord023* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEub* PassResultEub(Native.ResultEub* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Group07 pairs start here: seven records, each accepted with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuj(NativeLayouts.Group07.NativeRecord053* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// The result pointer is returned as given, with no write to it.
	/// </summary>
	internal static unsafe Native.ResultEtz* PassResultEtz(Native.ResultEtz* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDui(NativeLayouts.Group07.NativeRecord048* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtx* PassResultEtx(Native.ResultEtx* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuh(NativeLayouts.Group07.NativeRecord050* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtv* PassResultEtv(Native.ResultEtv* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuk(NativeLayouts.Group07.NativeRecord051* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtt* PassResultEtt(Native.ResultEtt* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDul(NativeLayouts.Group07.NativeRecord049* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtr* PassResultEtr(Native.ResultEtr* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Acceptance for NativeRecord047 with the same one-byte true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDum(NativeLayouts.Group07.NativeRecord047* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtp* PassResultEtp(Native.ResultEtp* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDun(NativeLayouts.Group07.NativeRecord052* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtn* PassResultEtn(Native.ResultEtn* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Group05 pairs start here: ten records, each accepted with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDup(NativeLayouts.Group05.NativeRecord037* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Identity on the ResultEtl pointer.
	/// </summary>
	internal static unsafe Native.ResultEtl* PassResultEtl(Native.ResultEtl* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuo(NativeLayouts.Group05.NativeRecord033* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtj* PassResultEtj(Native.ResultEtj* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuq(NativeLayouts.Group05.NativeRecord034* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEth* PassResultEth(Native.ResultEth* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDur(NativeLayouts.Group05.NativeRecord040* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtf* PassResultEtf(Native.ResultEtf* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDut(NativeLayouts.Group05.NativeRecord035* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtd* PassResultEtd(Native.ResultEtd* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Acceptance for NativeRecord032, unconditional.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDus(NativeLayouts.Group05.NativeRecord032* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEtb* PassResultEtb(Native.ResultEtb* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuu(NativeLayouts.Group05.NativeRecord036* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsz* PassResultEsz(Native.ResultEsz* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuv(NativeLayouts.Group05.NativeRecord039* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsx* PassResultEsx(Native.ResultEsx* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDux(NativeLayouts.Group05.NativeRecord038* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsv* PassResultEsv(Native.ResultEsv* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The last of the Group05 accept methods, for NativeRecord031.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuw(NativeLayouts.Group05.NativeRecord031* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEst* PassResultEst(Native.ResultEst* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Group01 pairs start here. They take twenty-one distinct record or pointer types, all
	/// accepted with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDva(NativeLayouts.Group01.NativeRecord007* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Returns result without inspecting nullValue.
	/// </summary>
	internal static unsafe Native.ResultEsr* PassResultEsr(Native.ResultEsr* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuz(NativeLayouts.Group01.NativeRecord012* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsp* PassResultEsp(Native.ResultEsp* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDuy(NativeLayouts.Group01.NativeRecord006* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsn* PassResultEsn(Native.ResultEsn* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvb(NativeLayouts.Group01.NativeRecord008* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsl* PassResultEsl(Native.ResultEsl* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvc(NativeLayouts.Group01.NativeRecord019* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsj* PassResultEsj(Native.ResultEsj* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvf(NativeLayouts.Group01.NativeRecord010* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsh* PassResultEsh(Native.ResultEsh* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDve(NativeLayouts.Group01.NativeRecord018* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsf* PassResultEsf(Native.ResultEsf* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// This accept method takes AnimationPointerH rather than a NativeRecord type but behaves the
	/// same: it returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvd(NativeLayouts.Group01.AnimationPointerH* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Identity on the ResultEsd pointer.
	/// </summary>
	internal static unsafe Native.ResultEsd* PassResultEsd(Native.ResultEsd* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvg(NativeLayouts.Group01.NativeRecord020* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEsb* PassResultEsb(Native.ResultEsb* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvh(NativeLayouts.Group01.NativeRecord003* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErz* PassResultErz(Native.ResultErz* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvk(NativeLayouts.Group01.NativeRecord013* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErx* PassResultErx(Native.ResultErx* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvj(NativeLayouts.Group01.NativeRecord009* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErv* PassResultErv(Native.ResultErv* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvi(NativeLayouts.Group01.NativeRecord004* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErt* PassResultErt(Native.ResultErt* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The same unconditional true for an AnimationPointerN span.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvl(NativeLayouts.Group01.AnimationPointerN* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Identity on the ResultErr pointer.
	/// </summary>
	internal static unsafe Native.ResultErr* PassResultErr(Native.ResultErr* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvm(NativeLayouts.Group01.NativeRecord015* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErp* PassResultErp(Native.ResultErp* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvp(NativeLayouts.Group01.NativeRecord014* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErn* PassResultErn(Native.ResultErn* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvo(NativeLayouts.Group01.NativeRecord002* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErl* PassResultErl(Native.ResultErl* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvn(NativeLayouts.Group01.NativeRecord001* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErj* PassResultErj(Native.ResultErj* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvq(NativeLayouts.Group01.NativeRecord021* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErh* PassResultErh(Native.ResultErh* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvr(NativeLayouts.Group01.NativeRecord017* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErf* PassResultErf(Native.ResultErf* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvu(NativeLayouts.Group01.NativeRecord011* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErd* PassResultErd(Native.ResultErd* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvt(NativeLayouts.Group01.NativeRecord016* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultErb* PassResultErb(Native.ResultErb* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The last of the Group01 accept methods, for NativeRecord005.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvs(NativeLayouts.Group01.NativeRecord005* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqz* PassResultEqz(Native.ResultEqz* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The k.Core4 probe pairs start here: nine probe types, each accepted with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvx(k.Core4.ProbeDvx* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Returns the ResultEqx pointer unchanged.
	/// </summary>
	internal static unsafe Native.ResultEqx* PassResultEqx(Native.ResultEqx* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvw(k.Core4.ProbeDvw* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqv* PassResultEqv(Native.ResultEqv* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvv(k.Core4.ProbeDvv* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqt* PassResultEqt(Native.ResultEqt* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvy(k.Core4.ProbeDvy* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqr* PassResultEqr(Native.ResultEqr* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDvz(k.Core4.ProbeDvz* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqp* PassResultEqp(Native.ResultEqp* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Acceptance for ProbeDwc; the shown order is Dvz, Dwc, Dwb, Dwa, Dwd, not alphabetical.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwc(k.Core4.ProbeDwc* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqn* PassResultEqn(Native.ResultEqn* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwb(k.Core4.ProbeDwb* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEql* PassResultEql(Native.ResultEql* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwa(k.Core4.ProbeDwa* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqj* PassResultEqj(Native.ResultEqj* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The last of the probe accept methods, for ProbeDwd.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwd(k.Core4.ProbeDwd* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqh* PassResultEqh(Native.ResultEqh* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Group06 pairs start here: six records, each accepted with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwg(NativeLayouts.Group06.NativeRecord041* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Identity on the ResultEqf pointer.
	/// </summary>
	internal static unsafe Native.ResultEqf* PassResultEqf(Native.ResultEqf* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwf(NativeLayouts.Group06.NativeRecord045* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqd* PassResultEqd(Native.ResultEqd* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwe(NativeLayouts.Group06.NativeRecord046* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEqb* PassResultEqb(Native.ResultEqb* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwj(NativeLayouts.Group06.NativeRecord042* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEpz* PassResultEpz(Native.ResultEpz* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwi(NativeLayouts.Group06.NativeRecord043* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEpx* PassResultEpx(Native.ResultEpx* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The last of the Group06 accept methods, for NativeRecord044.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwh(NativeLayouts.Group06.NativeRecord044* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEpv* PassResultEpv(Native.ResultEpv* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// Group09 pairs start here: four records, each accepted with true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwm(NativeLayouts.Group09.NativeRecord063* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// Identity on the ResultEpt pointer.
	/// </summary>
	internal static unsafe Native.ResultEpt* PassResultEpt(Native.ResultEpt* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwl(NativeLayouts.Group09.NativeRecord059* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEpr* PassResultEpr(Native.ResultEpr* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwk(NativeLayouts.Group09.NativeRecord062* span, Native.Comparer comparer)
	{
		return true;
	}

	internal static unsafe Native.ResultEpp* PassResultEpp(Native.ResultEpp* result, Native.NullableBase* nullValue)
	{
		return result;
	}

	/// <summary>
	/// The final accept method, for NativeRecord066, behaves like every other one: true as a single
	/// byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AcceptDwp(NativeLayouts.Group09.NativeRecord066* span, Native.Comparer comparer)
	{
		return true;
	}

	/// <summary>
	/// The final PassResult method returns the ResultEpn pointer as given, and nullValue has no
	/// effect.
	/// </summary>
	internal static unsafe Native.ResultEpn* PassResultEpn(Native.ResultEpn* result, Native.NullableBase* nullValue)
	{
		return result;
	}
}
