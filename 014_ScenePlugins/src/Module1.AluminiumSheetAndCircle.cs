/*
 * Static unsafe helpers for native memory layouts. Most members reinterpret one layout pointer as
 * another at the same address, or return their argument unchanged. The allocator helpers pass a
 * count and a fixed element size to adbl or adbm, and the MaxSize helpers return constant element
 * limits. The setters and advancers write into or move the pointer held in a block's first slot.
 * The construct and destroy helpers forward to aeto, aetq, aets, afmo, afjt and ahxc. No member
 * keeps state of its own, so memory from an Allocate helper stays with the caller until the
 * matching Deallocate helper receives it back, together with the same count.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using HDialogsControllers;
using System.Windows.Forms;
using System.Resources;

internal unsafe partial class Module1
{
    /// <summary>
    /// Reinterprets the cgu block as an untyped pointer. The address is unchanged, so the result
    /// aliases the caller's memory and owns nothing.
    /// </summary>
    internal static unsafe void* CguAsVoidPointer(Native.cgu* self)
    {
        return (void*)self;
    }
    /// <summary>
    /// Hands the address, the count and an element size of 8 (one pointer per HelpDimensionPair) to
    /// adbm. The chr argument is not read, and the HelpDimensionPair objects the slots point at are
    /// not deleted here.
    /// </summary>
    internal static unsafe void DeallocateHelpPairBuffer(Native.chr* self, HelpDimensionPair** _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 8ul);
    }
    /// <summary>
    /// Treats the IteratorSource block itself as a HelpDimensionPair** slot. Dereferencing the
    /// result once reads the block's first pointer-sized field; no data is copied.
    /// </summary>
    internal static unsafe HelpDimensionPair*** CgvAsHelpPairPointerPointer(Native.IteratorSource* self)
    {
        return (HelpDimensionPair***)self;
    }
    /// <summary>
    /// Same-address cast from IteratorSource to chr, so that chr-based helpers such as
    /// DeallocateHelpPairBuffer can be called on the block.
    /// </summary>
    internal static unsafe Native.chr* CgvAsChr(Native.IteratorSource* self)
    {
        return (Native.chr*)self;
    }
    /// <summary>
    /// The body is empty, so calling this changes no memory and does not take the place of
    /// DeallocateHelpPairBuffer.
    /// </summary>
    internal static unsafe void ReleaseCgv(Native.IteratorSource* self)
    {
    }
    /// <summary>
    /// Empty body: the pointers between _First and _Last are left in place, and no
    /// HelpDimensionPair they refer to is destroyed.
    /// </summary>
    internal static unsafe void ReleaseHelpPairRange(Native.RangeCgc* self, HelpDimensionPair** _First, HelpDimensionPair** _Last)
    {
    }
    /// <summary>
    /// Same-address cast; ChtAsCgzAlt performs the identical conversion.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part131* ChtAsCgz(Native.cht* self)
    {
        return (Native.NativeBlock24Part131*)self;
    }
    /// <summary>
    /// Same-address cast of cht to cgw, letting the cgw allocator helpers below operate on the
    /// block.
    /// </summary>
    internal static unsafe Native.cgw* ChtAsCgw(Native.cht* self)
    {
        return (Native.cgw*)self;
    }
    /// <summary>
    /// Identical to ChtAsCgw; both return the input address retyped.
    /// </summary>
    internal static unsafe Native.cgw* ChtAsCgwForIteration(Native.cht* self)
    {
        return (Native.cgw*)self;
    }
    /// <summary>
    /// Reads the block's first pointer-sized field as a PackedVectorSet*. SetCfgPointer writes this
    /// slot and AdvanceCfgPointer moves it.
    /// </summary>
    internal static unsafe Layouts.PackedVectorSet* CfgPointerValue(Native.NativeBlock8Part47* self)
    {
        return *(Layouts.PackedVectorSet**)self;
    }
    /// <summary>
    /// Stores _Parg in the block's first slot and returns the block so calls can chain. _Pvector is
    /// not read, so no container link is recorded.
    /// </summary>
    internal static unsafe Native.NativeBlock8Part47* SetCfgPointer(Native.NativeBlock8Part47* self, Layouts.PackedVectorSet* _Parg, Native._Container_base0* _Pvector)
    {
        *(Layouts.PackedVectorSet**)self = _Parg;
        return self;
    }
    /// <summary>
    /// The slot is viewed as a PackedVectorSet**, so C# scales _Off by the size of a pointer. With
    /// 8-byte pointers an offset of 3 moves the stored address 24 bytes forward, and an offset of
    /// -1 moves it 8 bytes back.
    /// </summary>
    internal static unsafe Native.NativeBlock8Part86* AdvanceCgdPointer(Native.NativeBlock8Part86* self, long _Off)
    {
        *(Layouts.PackedVectorSet***)self += _Off;
        return self;
    }
    /// <summary>
    /// Returns self unchanged. _Al is not read, so no allocator state is carried over.
    /// </summary>
    internal static unsafe Native.chv* ChvAllocatorPassThrough(Native.chv* self, Native.chv* _Al)
    {
        return self;
    }
    /// <summary>
    /// Counterpart of AllocateCgwBuffer. Both pass element size 8, so pass the count used when
    /// allocating so that adbl and adbm describe the same block.
    /// </summary>
    internal static unsafe void DeallocateCgwBuffer(Native.cgw* self, Layouts.PackedVectorSet* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 8ul);
    }
    /// <summary>
    /// Passes _Count, element size 8 and the flag true to adbl and casts the untyped result. This
    /// method writes nothing into the returned memory.
    /// </summary>
    internal static unsafe Layouts.PackedVectorSet* AllocateCgwBuffer(Native.cgw* self, ulong _Count)
    {
        return (Layouts.PackedVectorSet*)adbl(_Count, 8ul, true);
    }
    /// <summary>
    /// Same-address cast; the result is the same type ChtAsCgz yields.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part131* CgyAsCgz(Native.NativeBlock24Part01* self)
    {
        return (Native.NativeBlock24Part131*)self;
    }
    /// <summary>
    /// Fixed limit of 2^61 − 1 elements, independent of self. Multiplied by the 8-byte element size
    /// this file's cgw, chg and chv allocators use, the product still fits in 64 bits.
    /// </summary>
    internal static unsafe ulong CgeMaxSize(Native.cge* self)
    {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Same-address cast from chw to NativeBlock24Part133; ChwAsChb2 is identical.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part133* ChwAsChb(Native.chw* self)
    {
        return (Native.NativeBlock24Part133*)self;
    }
    /// <summary>
    /// Empty body: assigning other to self copies nothing, so self keeps its prior contents.
    /// </summary>
    internal static unsafe void AssignCgf(Native.NativeBlock8Part49* self, Native.NativeBlock8Part49* other)
    {
    }
    /// <summary>
    /// Writes the cgh pointer into the block's first slot and returns the block. _Pvector is
    /// ignored, as in SetCfgPointer.
    /// </summary>
    internal static unsafe Native.NativeBlock8Part49* SetCgfPointer(Native.NativeBlock8Part49* self, Native.cgh* _Parg, Native._Container_base0* _Pvector)
    {
        *(Native.cgh**)self = _Parg;
        return self;
    }
    /// <summary>
    /// Releases cgh storage with element size 64, the same size AllocateCghBuffer and
    /// AllocateCiiCghBuffer request. No afjt call is made on the elements here; DestroyCgh and its
    /// siblings do that separately.
    /// </summary>
    internal static unsafe void DeallocateChxBuffer(Native.chx* self, Native.cgh* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 64ul);
    }
    /// <summary>
    /// Same-address cast; ChaAsChx2 returns the identical value.
    /// </summary>
    internal static unsafe Native.chx* ChaAsChx(Native.NativeBlock24Part03* self)
    {
        return (Native.chx*)self;
    }
    /// <summary>
    /// Same-address cast of che; CheAsChhForIteration is identical.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part109* CheAsChh(Native.che* self)
    {
        return (Native.NativeBlock24Part109*)self;
    }
    internal static unsafe Native.NativeBlock24Part109* CheAsChhForIteration(Native.che* self)
    {
        return (Native.NativeBlock24Part109*)self;
    }
    /// <summary>
    /// Same-address cast, giving the cgo view of the block, which CgoMaxSize and AssignCgo accept.
    /// </summary>
    internal static unsafe Native.cgo* CheAsCgo(Native.che* self)
    {
        return (Native.cgo*)self;
    }
    /// <summary>
    /// Same 2^61 − 1 limit as CgeMaxSize. The NilTag parameter only selects this overload and is
    /// not read.
    /// </summary>
    internal static unsafe ulong CgoMaxSize(Native.cgo* self, Native.NilTag nil)
    {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Requests _Count slots of 8 bytes, one pointer per H_PartsList_SelectedPart, from adbl. The
    /// parts themselves are not allocated.
    /// </summary>
    internal static unsafe H_PartsList_SelectedPart** AllocateSelectedPartBuffer(Native.chg* self, ulong _Count)
    {
        return (H_PartsList_SelectedPart**)adbl(_Count, 8ul, true);
    }
    /// <summary>
    /// Pairs with AllocateSelectedPartBuffer through the shared element size of 8. The pointed-to
    /// parts are left alone.
    /// </summary>
    internal static unsafe void DeallocateSelectedPartBuffer(Native.chg* self, H_PartsList_SelectedPart** _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 8ul);
    }
    /// <summary>
    /// Returns self without reading other, so chg-to-chg assignment leaves the target unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.chg* AssignChg(Native.chg* self, Native.chg* other)
    {
        return self;
    }
    /// <summary>
    /// Same-address cast; BarAsAzyForIteration returns the identical pointer.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part111* BarAsAzy(Native.bar* self)
    {
        return (Native.NativeBlock24Part111*)self;
    }
    internal static unsafe Native.NativeBlock24Part111* BarAsAzyForIteration(Native.bar* self)
    {
        return (Native.NativeBlock24Part111*)self;
    }
    /// <summary>
    /// Same-address cast to azz, the allocator type that UninitializedCopyPoint3D and
    /// DestroyPoint3DRange take.
    /// </summary>
    internal static unsafe Native.azz* BarAsAzz(Native.bar* self)
    {
        return (Native.azz*)self;
    }
    /// <summary>
    /// Limit of 2^59 − 1 elements. Times the 32-byte element size used for H_Point3D buffers, it
    /// stays within 64 bits.
    /// </summary>
    internal static unsafe ulong AzzMaxSize(Native.azz* self, Native.NilTag nil)
    {
        return 576460752303423487L;
    }
    /// <summary>
    /// Requests _Count elements of 32 bytes each from adbl for H_Point3D storage and writes nothing
    /// into it.
    /// </summary>
    internal static unsafe H_Point3D* AllocatePoint3DBuffer(Native.bbf* self, ulong _Count)
    {
        return (H_Point3D*)adbl(_Count, 32ul, true);
    }
    /// <summary>
    /// Counterpart of AllocatePoint3DBuffer with the same 32-byte element size. No point in the
    /// buffer is destroyed first.
    /// </summary>
    internal static unsafe void DeallocatePoint3DBuffer(Native.bbf* self, H_Point3D* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 32ul);
    }
    /// <summary>
    /// Returns self and ignores other, matching AssignChg.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.bbf* AssignBbf(Native.bbf* self, Native.bbf* other)
    {
        return self;
    }
    /// <summary>
    /// Same-address cast; CidAsChpForIteration is identical.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part96* CidAsChp(Native.cid* self)
    {
        return (Native.NativeBlock24Part96*)self;
    }
    internal static unsafe Native.NativeBlock24Part96* CidAsChpForIteration(Native.cid* self)
    {
        return (Native.NativeBlock24Part96*)self;
    }
    /// <summary>
    /// Same-address cast to chn, the allocator type DestroySegmentRange and
    /// UninitializedFillSegment take.
    /// </summary>
    internal static unsafe Native.chn* CidAsChn(Native.cid* self)
    {
        return (Native.chn*)self;
    }
    /// <summary>
    /// Stores an AluSegment pointer in the block's first slot. _Pvector is unused, and the block is
    /// returned for chaining.
    /// </summary>
    internal static unsafe Native.NativeBlock8Part15* SetChmSegmentPointer(Native.NativeBlock8Part15* self, AluSegment* _Parg, Native._Container_base0* _Pvector)
    {
        *(AluSegment**)self = _Parg;
        return self;
    }
    /// <summary>
    /// Because the slot is cast to AluSegment**, _Off is scaled by sizeof(AluSegment): an offset of
    /// 2 advances the stored pointer by two whole segments. AdvanceChmPointer does the same on a
    /// different block type.
    /// </summary>
    internal static unsafe Native.NativeBlock8Part57* AdvanceCgsPointer(Native.NativeBlock8Part57* self, long _Off)
    {
        *(AluSegment**)self += _Off;
        return self;
    }
    /// <summary>
    /// Passes element size 84 with the count to adbm. Segments in the range are not destroyed
    /// beforehand.
    /// </summary>
    internal static unsafe void DeallocateSegmentBuffer(Native.cie* self, AluSegment* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 84ul);
    }
    /// <summary>
    /// Same-address cast to chr, the type DeallocateHelpPairBuffer and DestroyHelpPairRange accept.
    /// </summary>
    internal static unsafe Native.chr* CifAsChr(Native.cif* self)
    {
        return (Native.chr*)self;
    }
    /// <summary>
    /// Same-address cast of the IteratorSource block; CifAsCig yields the same type from a cif.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part118* CgvAsCig(Native.IteratorSource* self)
    {
        return (Native.NativeBlock24Part118*)self;
    }
    /// <summary>
    /// Same release as DeallocateHelpPairBuffer (element size 8), reached through a cih block
    /// instead of chr.
    /// </summary>
    internal static unsafe void DeallocateCihHelpPairs(Native.cih* self, HelpDimensionPair** _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 8ul);
    }
    /// <summary>
    /// Duplicate of ChtAsCgz returning the same address.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part131* ChtAsCgzAlt(Native.cht* self)
    {
        return (Native.NativeBlock24Part131*)self;
    }
    /// <summary>
    /// Same pointer-scaled step as AdvanceCgdPointer, applied to the slot that CfgPointerValue
    /// reads and SetCfgPointer writes.
    /// </summary>
    internal static unsafe Native.NativeBlock8Part47* AdvanceCfgPointer(Native.NativeBlock8Part47* self, long _Off)
    {
        *(Layouts.PackedVectorSet***)self += _Off;
        return self;
    }
    /// <summary>
    /// 2^61 − 1 limit for the cgw allocator; self and the tag are not read.
    /// </summary>
    internal static unsafe ulong CgwMaxSize(Native.cgw* self, Native.NilTag nil)
    {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Same 8-byte request as AllocateCgwBuffer, reached through a chv allocator.
    /// </summary>
    internal static unsafe Layouts.PackedVectorSet* AllocateChvBuffer(Native.chv* self, ulong _Count)
    {
        return (Layouts.PackedVectorSet*)adbl(_Count, 8ul, true);
    }
    /// <summary>
    /// Counterpart of AllocateChvBuffer; release with the count that was allocated.
    /// </summary>
    internal static unsafe void DeallocateChvBuffer(Native.chv* self, Layouts.PackedVectorSet* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 8ul);
    }
    /// <summary>
    /// Returns self unchanged and does not read other.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.chv* AssignChv(Native.chv* self, Native.chv* other)
    {
        return self;
    }
    /// <summary>
    /// Same-address cast from chw to chx, so the 64-byte cgh helpers apply.
    /// </summary>
    internal static unsafe Native.chx* ChwAsChx(Native.chw* self)
    {
        return (Native.chx*)self;
    }
    /// <summary>
    /// Same 64-byte release as DeallocateChxBuffer through a cii allocator. Elements are not passed
    /// to afjt here.
    /// </summary>
    internal static unsafe void DeallocateCiiBuffer(Native.cii* self, Native.cgh* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 64ul);
    }
    /// <summary>
    /// The allocator argument is not read; the 2^61 − 1 limit is fixed.
    /// </summary>
    internal static unsafe ulong ChgMaxSizeFromAllocator(Native.chg* _Al)
    {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Same-address conversion to an untyped pointer.
    /// </summary>
    internal static unsafe void* CgrAsVoidPointer(Native.cgr* self)
    {
        return (void*)self;
    }
    /// <summary>
    /// The allocator is ignored; the 2^59 − 1 limit matches BbfMaxSize.
    /// </summary>
    internal static unsafe ulong BbfMaxSizeFromAllocator(Native.bbf* _Al)
    {
        return 576460752303423487L;
    }
    /// <summary>
    /// The AluSegment-scaled step, the same as AdvanceCgsPointer, on a NativeBlock8Part15 slot set
    /// by SetChmSegmentPointer.
    /// </summary>
    internal static unsafe Native.NativeBlock8Part15* AdvanceChmPointer(Native.NativeBlock8Part15* self, long _Off)
    {
        *(AluSegment**)self += _Off;
        return self;
    }
    /// <summary>
    /// Same conversion as CguAsVoidPointer.
    /// </summary>
    internal static unsafe void* CguAsVoidPointerAlt(Native.cgu* self)
    {
        return (void*)self;
    }
    /// <summary>
    /// Same-address cast of cif.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part118* CifAsCig(Native.cif* self)
    {
        return (Native.NativeBlock24Part118*)self;
    }
    /// <summary>
    /// Fixed 2^61 − 1 limit, independent of the allocator.
    /// </summary>
    internal static unsafe ulong ChvMaxSize(Native.chv* _Al)
    {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Fixed 2^61 − 1 limit; self is not read.
    /// </summary>
    internal static unsafe ulong ChgMaxSize(Native.chg* self)
    {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Fixed 2^59 − 1 limit, the same as BbfMaxSizeFromAllocator.
    /// </summary>
    internal static unsafe ulong BbfMaxSize(Native.bbf* self)
    {
        return 576460752303423487L;
    }
    /// <summary>
    /// Same constant as ChvMaxSize, taking self instead of an allocator.
    /// </summary>
    internal static unsafe ulong ChvMaxSizeAlt(Native.chv* self)
    {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Returns the canvas pointer as given. It does no null check and adds no reference.
    /// </summary>
    internal static unsafe IHGM_Canvas* PassThroughCanvas(IHGM_Canvas* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Reinterprets self as the azz allocator and delegates the copy of the range from _First to
    /// _Last into _Ptr to afdx, returning afdx's result unchanged.
    /// </summary>
    internal static unsafe H_Point3D* UninitializedCopyPoint3D(Native.ays* self, Native.NativeBlock8Part30 _First, Native.NativeBlock8Part30 _Last, H_Point3D* _Ptr)
    {
        return afdx(_First, _Last, _Ptr, (Native.azz*)self);
    }
    /// <summary>
    /// Returns the pointer as passed; KaPointerRef is identical.
    /// </summary>
    internal static unsafe Layouts.PackedVectorSet* KaValueRef(Layouts.PackedVectorSet* _Val)
    {
        return _Val;
    }
    internal static unsafe Layouts.PackedVectorSet* KaPointerRef(Layouts.PackedVectorSet* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Returns self without reading _Right, so no allocator state moves.
    /// </summary>
    internal static unsafe Native.cgo* AssignCgo(Native.cgo* self, Native.chg* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns self and ignores _Right, as AssignCgo does.
    /// </summary>
    internal static unsafe Native.azz* AssignAzz(Native.azz* self, Native.bbf* _Right)
    {
        return self;
    }
    /// <summary>
    /// Empty body: no point between _First and _Last is destroyed, and _Al is not read.
    /// </summary>
    internal static unsafe void DestroyPoint3DRange(H_Point3D* _First, H_Point3D* _Last, Native.azz* _Al)
    {
    }
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe H_Point3D* Point3DPointerRef(H_Point3D* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Copies source into _Ptr through CopyPoint3D. The constructed flag is set only after the copy
    /// returns, so the finally block calls delete on target only if CopyPoint3D throws, and the
    /// exception then keeps propagating. A null _Ptr skips the copy but still sets the flag, so
    /// nothing is deleted.
    /// </summary>
    internal static unsafe void ConstructPoint3DWithRollback(Native.azz* self, H_Point3D* _Ptr, H_Point3D* source)
    {
        H_Point3D* target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
                CopyPoint3D(_Ptr, source);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(target, _Ptr);
        }
    }
    /// <summary>
    /// Returns self; _Right is not read.
    /// </summary>
    internal static unsafe Native.cgw* AssignCgw(Native.cgw* self, Native.chv* _Right)
    {
        return self;
    }
    /// <summary>
    /// Empty body: the PackedVectorSet range is left as is.
    /// </summary>
    internal static unsafe void DestroyKaRange(Layouts.PackedVectorSet* _First, Layouts.PackedVectorSet* _Last, Native.cgw* _Al)
    {
    }
    /// <summary>
    /// Empty body: the selected-part pointers are left in place, and the parts are not destroyed.
    /// </summary>
    internal static unsafe void DestroySelectedPartRange(H_PartsList_SelectedPart** _First, H_PartsList_SelectedPart** _Last, Native.cgo* _Al)
    {
    }
    /// <summary>
    /// Empty body: no AluSegment in the range is touched.
    /// </summary>
    internal static unsafe void DestroySegmentRange(AluSegment* _First, AluSegment* _Last, Native.chn* _Al)
    {
    }
    /// <summary>
    /// Empty body, like ReleaseHelpPairRange, but taking the chr allocator.
    /// </summary>
    internal static unsafe void DestroyHelpPairRange(HelpDimensionPair** _First, HelpDimensionPair** _Last, Native.chr* _Al)
    {
    }
    /// <summary>
    /// The Identity helpers from here through CiiIdentity each return their argument, with no cast
    /// or copy.
    /// </summary>
    internal static unsafe Native.cgo* CgoIdentity(Native.cgo* self)
    {
        return self;
    }
    internal static unsafe Native.chn* ChnIdentity(Native.chn* self)
    {
        return self;
    }
    internal static unsafe Native.chr* ChrIdentity(Native.chr* self)
    {
        return self;
    }
    internal static unsafe Native.cgw* CgwIdentity(Native.cgw* self)
    {
        return self;
    }
    internal static unsafe Native.chx* ChxIdentity(Native.chx* self)
    {
        return self;
    }
    internal static unsafe Native.chg* ChgIdentity(Native.chg* self)
    {
        return self;
    }
    internal static unsafe Native.cie* CieIdentity(Native.cie* self)
    {
        return self;
    }
    internal static unsafe Native.cih* CihIdentity(Native.cih* self)
    {
        return self;
    }
    internal static unsafe Native.chv* ChvIdentity(Native.chv* self)
    {
        return self;
    }
    internal static unsafe Native.cii* CiiIdentity(Native.cii* self)
    {
        return self;
    }
    /// <summary>
    /// The three Group35 identities return the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord122* CfhIdentity(NativeLayouts.Group35.NativeRecord122* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord123* CfiIdentity(NativeLayouts.Group35.NativeRecord123* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord124* CfjIdentity(NativeLayouts.Group35.NativeRecord124* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// The IdentityArg helpers below return _Arg as passed.
    /// </summary>
    internal static unsafe Native.cgo* CgoIdentityArg(Native.cgo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.azz* AzzIdentityArg(Native.azz* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the tag pointer. first and last are not inspected, so the result does not depend on
    /// the range.
    /// </summary>
    internal static unsafe Native._Really_trivial_ptr_iterator_tag* TrivialIteratorTagForKa(Native._Really_trivial_ptr_iterator_tag* self, Layouts.PackedVectorSet** first, Layouts.PackedVectorSet** last)
    {
        return self;
    }
    internal static unsafe Layouts.PackedVectorSet* KaIdentityArg(Layouts.PackedVectorSet* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.cgw* CgwIdentityArg(Native.cgw* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.chg* ChgIdentityArg(Native.chg* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.bbf* BbfIdentityArg(Native.bbf* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Empty body: nothing is written between first and last, so the storage keeps whatever it
    /// held.
    /// </summary>
    internal static unsafe void UninitializedFillPoint3D(H_Point3D* first, H_Point3D* last, Native.azz* allocator, Native.AllocatorPc tag)
    {
    }
    internal static unsafe H_Point3D* Point3DIdentityArg(H_Point3D* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same copy-and-delete-on-throw sequence as ConstructPoint3DWithRollback, with a bbf allocator
    /// that is not read.
    /// </summary>
    internal static unsafe void ConstructPoint3DInPlace(Native.bbf* _Al, H_Point3D* _Ptr, H_Point3D* source)
    {
        H_Point3D* target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
                CopyPoint3D(_Ptr, source);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(target, _Ptr);
        }
    }
    internal static unsafe Native.chv* ChvIdentityArg(Native.chv* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Empty body, like UninitializedFillPoint3D, for the PackedVectorSet range.
    /// </summary>
    internal static unsafe void UninitializedFillKa(Layouts.PackedVectorSet* first, Layouts.PackedVectorSet* last, Native.cgw* allocator, Native.AllocatorPc tag)
    {
    }
    /// <summary>
    /// Empty body for the selected-part pointer range; the slots are not set.
    /// </summary>
    internal static unsafe void UninitializedFillSelectedPart(H_PartsList_SelectedPart** first, H_PartsList_SelectedPart** last, Native.cgo* allocator, Native.AllocatorPc tag)
    {
    }
    /// <summary>
    /// Returns the source pointer unchanged.
    /// </summary>
    internal static unsafe H_Point3D* Point3DSource(H_Point3D* _Src)
    {
        return _Src;
    }
    /// <summary>
    /// Empty body for the AluSegment range.
    /// </summary>
    internal static unsafe void UninitializedFillSegment(AluSegment* first, AluSegment* last, Native.chn* allocator, Native.AllocatorPc tag)
    {
    }
    /// <summary>
    /// Empty body for the HelpDimensionPair pointer range.
    /// </summary>
    internal static unsafe void UninitializedFillHelpPair(HelpDimensionPair** first, HelpDimensionPair** last, Native.chr* allocator, Native.AllocatorPc tag)
    {
    }
    /// <summary>
    /// Returns self and does not read _Right; AssignAzzOrdered and AssignCgwOrdered behave the same
    /// way.
    /// </summary>
    internal static unsafe Native.cgo* AssignCgoOrdered(Native.cgo* self, Native.cgo* _Right)
    {
        return self;
    }
    internal static unsafe Native.azz* AssignAzzOrdered(Native.azz* self, Native.azz* _Right)
    {
        return self;
    }
    internal static unsafe Native.cgw* AssignCgwOrdered(Native.cgw* self, Native.cgw* _Right)
    {
        return self;
    }
    /// <summary>
    /// Same as CfhIdentity; the two Alt helpers below mirror CfiIdentity and CfjIdentity.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord122* CfhIdentityAlt(NativeLayouts.Group35.NativeRecord122* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord123* CfiIdentityAlt(NativeLayouts.Group35.NativeRecord123* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord124* CfjIdentityAlt(NativeLayouts.Group35.NativeRecord124* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the source slot pointer unchanged.
    /// </summary>
    internal static unsafe H_PartsList_SelectedPart** SelectedPartSource(H_PartsList_SelectedPart** _Src)
    {
        return _Src;
    }
    /// <summary>
    /// Writes _Src into the slot at _Dest and returns _Dest, so the stored value can be read back
    /// through the result. No element is copied.
    /// </summary>
    internal static unsafe H_PartsList_SelectedPart*** AssignSelectedPartPointer(H_PartsList_SelectedPart*** _Dest, H_PartsList_SelectedPart** _Src)
    {
        *(H_PartsList_SelectedPart***)_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Same store-and-return pattern for an H_Point3D pointer.
    /// </summary>
    internal static unsafe H_Point3D** AssignPoint3DPointer(H_Point3D** _Dest, H_Point3D* _Src)
    {
        *(H_Point3D**)_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Returns the source pointer unchanged.
    /// </summary>
    internal static unsafe Layouts.PackedVectorSet* KaSource(Layouts.PackedVectorSet* _Src)
    {
        return _Src;
    }
    /// <summary>
    /// Stores _Src at _Dest and returns _Dest, as AssignSelectedPartPointer does.
    /// </summary>
    internal static unsafe Layouts.PackedVectorSet** AssignKaPointer(Layouts.PackedVectorSet** _Dest, Layouts.PackedVectorSet* _Src)
    {
        *(Layouts.PackedVectorSet**)_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Third copy of the copy-and-delete-on-throw sequence. self is not read, and a null _Ptr skips
    /// both the copy and the delete.
    /// </summary>
    internal static unsafe void ConstructPoint3DFromSource(Native.bbf* self, H_Point3D* _Ptr, H_Point3D* source)
    {
        H_Point3D* target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
                CopyPoint3D(_Ptr, source);
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(target, _Ptr);
        }
    }
    /// <summary>
    /// Returns the cgh pointer unchanged.
    /// </summary>
    internal static unsafe Native.cgh* CghIdentity(Native.cgh* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Runs afjt on the element viewed as a cfx, but does not free its storage.
    /// DeallocateCghIfFlagged also frees it when bit 0 of its flags is set. self is not read.
    /// </summary>
    internal static unsafe void DestroyCghAndRelease(Native.chx* self, Native.cgh* _Ptr)
    {
        afjt((Native.cfx*)_Ptr);
    }
    /// <summary>
    /// Returns the cgo argument unchanged; the two Third variants below do the same for azz and
    /// cgw.
    /// </summary>
    internal static unsafe Native.cgo* CgoIdentityThird(Native.cgo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.azz* AzzIdentityThird(Native.azz* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.cgw* CgwIdentityThird(Native.cgw* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Reads the block's first field as the H_PartsList_SelectedPart** it holds.
    /// </summary>
    internal static unsafe H_PartsList_SelectedPart** CfsPointerValue(Native.NativeBlock8Part28* self)
    {
        return *(H_PartsList_SelectedPart***)self;
    }
    /// <summary>
    /// Reads the block's first field as an H_Point3D*.
    /// </summary>
    internal static unsafe H_Point3D* AvoPointerValue(Native.NativeBlock8Part30* self)
    {
        return *(H_Point3D**)self;
    }
    /// <summary>
    /// Same read as CfgPointerValue.
    /// </summary>
    internal static unsafe Layouts.PackedVectorSet* CfgPointerValueAlt(Native.NativeBlock8Part47* self)
    {
        return *(Layouts.PackedVectorSet**)self;
    }
    /// <summary>
    /// Releases with element size 16, the size used by every ck and cn buffer release in this file.
    /// </summary>
    internal static unsafe void DeallocateCkcBuffer(Native.ckc* self, Native.cjz* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// 16-byte element release through a ckd.
    /// </summary>
    internal static unsafe void DeallocateCkdBuffer(Native.ckd* self, Native.cka* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// 16-byte element release through a cke.
    /// </summary>
    internal static unsafe void DeallocateCkeBuffer(Native.cke* self, Native.ckb* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// Same-address cast; CkfAsCfjForIteration is identical.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord124* CkfAsCfj(Native.ckf* self)
    {
        return (NativeLayouts.Group35.NativeRecord124*)self;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord124* CkfAsCfjForIteration(Native.ckf* self)
    {
        return (NativeLayouts.Group35.NativeRecord124*)self;
    }
    /// <summary>
    /// Same-address cast of ckf to NullableBase, the type the Assign helpers take as _Right.
    /// </summary>
    internal static unsafe Native.NullableBase* CkfAsZb(Native.ckf* self)
    {
        return (Native.NullableBase*)self;
    }
    /// <summary>
    /// 16-byte element release through a ckg.
    /// </summary>
    internal static unsafe void DeallocateCkgBuffer(Native.ckg* self, Native.cjz* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// Same-address cast of ckh to NativeRecord123.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord123* CkhAsCfi(Native.ckh* self)
    {
        return (NativeLayouts.Group35.NativeRecord123*)self;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord123* CkhAsCfiForIteration(Native.ckh* self)
    {
        return (NativeLayouts.Group35.NativeRecord123*)self;
    }
    /// <summary>
    /// Same-address cast of ckh to NullableBase.
    /// </summary>
    internal static unsafe Native.NullableBase* CkhAsZb(Native.ckh* self)
    {
        return (Native.NullableBase*)self;
    }
    /// <summary>
    /// 16-byte element release through a cki.
    /// </summary>
    internal static unsafe void DeallocateCkiBuffer(Native.cki* self, Native.cka* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// Same-address cast of ckj to NativeRecord122.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord122* CkjAsCfh(Native.ckj* self)
    {
        return (NativeLayouts.Group35.NativeRecord122*)self;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord122* CkjAsCfhForIteration(Native.ckj* self)
    {
        return (NativeLayouts.Group35.NativeRecord122*)self;
    }
    /// <summary>
    /// Same-address cast of ckj to NullableBase.
    /// </summary>
    internal static unsafe Native.NullableBase* CkjAsZb(Native.ckj* self)
    {
        return (Native.NullableBase*)self;
    }
    /// <summary>
    /// 16-byte element release through a ckk.
    /// </summary>
    internal static unsafe void DeallocateCkkBuffer(Native.ckk* self, Native.ckb* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// Returns true without reading _Arg, so every NativeRecord122 passes this check.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CfhIsEqual(NativeLayouts.Group35.NativeRecord122* _Arg)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe Native.cke* AssignCke(Native.cke* self, Native.NullableBase* _Right)
    {
        return self;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CfiIsEqual(NativeLayouts.Group35.NativeRecord123* _Arg)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe Native.ckd* AssignCkd(Native.ckd* self, Native.NullableBase* _Right)
    {
        return self;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CfjIsEqual(NativeLayouts.Group35.NativeRecord124* _Arg)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe Native.ckc* AssignCkc(Native.ckc* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns the tag pointer; the range bounds are not read.
    /// </summary>
    internal static unsafe Native._Really_trivial_ptr_iterator_tag* TrivialIteratorTagForSelectedPart(Native._Really_trivial_ptr_iterator_tag* self, H_PartsList_SelectedPart*** first, H_PartsList_SelectedPart*** last)
    {
        return self;
    }
    /// <summary>
    /// Same as TrivialIteratorTagForKa.
    /// </summary>
    internal static unsafe Native._Really_trivial_ptr_iterator_tag* TrivialIteratorTagForKaAlt(Native._Really_trivial_ptr_iterator_tag* self, Layouts.PackedVectorSet** first, Layouts.PackedVectorSet** last)
    {
        return self;
    }
    /// <summary>
    /// Calls afjt on the element, like DestroyCghAndRelease, without freeing its storage.
    /// </summary>
    internal static unsafe void DestroyCiiAndRelease(Native.cii* _Al, Native.cgh* _Ptr)
    {
        afjt((Native.cfx*)_Ptr);
    }
    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe Native.ckc* AssignCkcAlt(Native.ckc* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord124* CfjValue(NativeLayouts.Group35.NativeRecord124* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Builds the NativeRecord124 in place by forwarding record and both PackedVectorSet pointers
    /// to aets. context is not read; ConstructCfjElement makes the same call without it.
    /// </summary>
    internal static unsafe void ConstructCfjRange(Native.ExecutionContext context, NativeLayouts.Group35.NativeRecord124* record, Layouts.PackedVectorSet* first, Layouts.PackedVectorSet* second)
    {
        aets(record, first, second);
    }
    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe Native.ckd* AssignCkdAlt(Native.ckd* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord123* CfiValue(NativeLayouts.Group35.NativeRecord123* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Forwards record and three PackedVectorSet pointers to aetq; context is unused.
    /// </summary>
    internal static unsafe void ConstructCfiRange(Native.ExecutionContext context, NativeLayouts.Group35.NativeRecord123* record, Layouts.PackedVectorSet* first, Layouts.PackedVectorSet* second, Layouts.PackedVectorSet* third)
    {
        aetq(record, first, second, third);
    }
    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe Native.cke* AssignCkeAlt(Native.cke* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord122* CfhValue(NativeLayouts.Group35.NativeRecord122* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Forwards record and one PackedVectorSet pointer to aeto; context is unused.
    /// </summary>
    internal static unsafe void ConstructCfhRange(Native.ExecutionContext context, NativeLayouts.Group35.NativeRecord122* record, Layouts.PackedVectorSet* point)
    {
        aeto(record, point);
    }
    /// <summary>
    /// Same-address cast; the two helpers below do the same for ckh and ckj.
    /// </summary>
    internal static unsafe Native.NullableBase* CkfAsZbForIteration(Native.ckf* self)
    {
        return (Native.NullableBase*)self;
    }
    internal static unsafe Native.NullableBase* CkhAsZbForIteration(Native.ckh* self)
    {
        return (Native.NullableBase*)self;
    }
    internal static unsafe Native.NullableBase* CkjAsZbForIteration(Native.ckj* self)
    {
        return (Native.NullableBase*)self;
    }
    /// <summary>
    /// Returns the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord122* CfhRef(NativeLayouts.Group35.NativeRecord122* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Forwards to aeto, the same call ConstructCfhRange makes.
    /// </summary>
    internal static unsafe void ConstructCfhElement(NativeLayouts.Group35.NativeRecord122* _Obj, Layouts.PackedVectorSet* point)
    {
        aeto(_Obj, point);
    }
    /// <summary>
    /// Returns the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord123* CfiRef(NativeLayouts.Group35.NativeRecord123* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Forwards to aetq with the three pointers in the order given.
    /// </summary>
    internal static unsafe void ConstructCfiElement(NativeLayouts.Group35.NativeRecord123* _Obj, Layouts.PackedVectorSet* first, Layouts.PackedVectorSet* second, Layouts.PackedVectorSet* third)
    {
        aetq(_Obj, first, second, third);
    }
    /// <summary>
    /// Returns the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord124* CfjRef(NativeLayouts.Group35.NativeRecord124* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Forwards to aets with both pointers in the order given.
    /// </summary>
    internal static unsafe void ConstructCfjElement(NativeLayouts.Group35.NativeRecord124* _Obj, Layouts.PackedVectorSet* first, Layouts.PackedVectorSet* second)
    {
        aets(_Obj, first, second);
    }
    /// <summary>
    /// Returns true; neither item nor comparer is read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CfhIsEqualWithTag(NativeLayouts.Group35.NativeRecord122* item, Native.Comparer comparer)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores right.
    /// </summary>
    internal static unsafe Native.ckk* AssignCkk(Native.ckk* self, Native.NullableBase* right)
    {
        return self;
    }
    /// <summary>
    /// Returns true regardless of item and comparer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CfiIsEqualWithTag(NativeLayouts.Group35.NativeRecord123* item, Native.Comparer comparer)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores right.
    /// </summary>
    internal static unsafe Native.cki* AssignCki(Native.cki* self, Native.NullableBase* right)
    {
        return self;
    }
    /// <summary>
    /// Returns true regardless of item and comparer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CfjIsEqualWithTag(NativeLayouts.Group35.NativeRecord124* item, Native.Comparer comparer)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores right.
    /// </summary>
    internal static unsafe Native.ckg* AssignCkg(Native.ckg* self, Native.NullableBase* right)
    {
        return self;
    }
    /// <summary>
    /// Same afjt-only destruction as DestroyCiiAndRelease.
    /// </summary>
    internal static unsafe void DestroyCiiAndReleaseAlt(Native.cii* self, Native.cgh* _Ptr)
    {
        afjt((Native.cfx*)_Ptr);
    }
    /// <summary>
    /// Runs afjt on self, then frees 64 bytes with delete only when bit 0 of flags is set: flags 1
    /// or 3 destroy and free, while 0 or 2 only destroy. The original address is returned either
    /// way, and it must not be dereferenced after a free.
    /// </summary>
    internal static unsafe void* DeallocateCghIfFlagged(Native.cgh* self, uint flags)
    {
        afjt((Native.cfx*)self);
        if ((flags & 1) != 0)
            delete(self, 64ul);
        return (void*)self;
    }
    /// <summary>
    /// Calls afjt on self viewed as a cfx and does not free the storage.
    /// </summary>
    internal static unsafe void DestroyCgh(Native.cgh* self)
    {
        afjt((Native.cfx*)self);
    }
    /// <summary>
    /// Calls afjt directly and does not free the storage.
    /// </summary>
    internal static unsafe void DestroyCfx(Native.cfx* self)
    {
        afjt(self);
    }
    /// <summary>
    /// Same-address conversion to an untyped pointer.
    /// </summary>
    internal static unsafe void* CfxAsVoidPointer(Native.cfx* self)
    {
        return (void*)self;
    }
    /// <summary>
    /// Forwards _Obj and point to aeto, the same call ConstructCfhElement makes.
    /// </summary>
    internal static unsafe void DestroyCfhElement(NativeLayouts.Group35.NativeRecord122* _Obj, Layouts.PackedVectorSet* point)
    {
        aeto(_Obj, point);
    }
    /// <summary>
    /// Forwards to aetq, matching ConstructCfiElement.
    /// </summary>
    internal static unsafe void DestroyCfiElement(NativeLayouts.Group35.NativeRecord123* _Obj, Layouts.PackedVectorSet* first, Layouts.PackedVectorSet* second, Layouts.PackedVectorSet* third)
    {
        aetq(_Obj, first, second, third);
    }
    /// <summary>
    /// Forwards to aets, matching ConstructCfjElement.
    /// </summary>
    internal static unsafe void DestroyCfjElement(NativeLayouts.Group35.NativeRecord124* _Obj, Layouts.PackedVectorSet* first, Layouts.PackedVectorSet* second)
    {
        aets(_Obj, first, second);
    }
    /// <summary>
    /// These three return the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group35.NativeRecord124* CfjRefAlt(NativeLayouts.Group35.NativeRecord124* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord123* CfiRefAlt(NativeLayouts.Group35.NativeRecord123* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.Group35.NativeRecord122* CfhRefAlt(NativeLayouts.Group35.NativeRecord122* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Empty body: plugin and pointOnScene are not read, so this draws nothing and changes no
    /// state.
    /// </summary>
    internal static unsafe void DrawCirclePluginOnPoint(DrawCirclePluginNative* plugin, Layouts.PackedVectorSet* pointOnScene)
    {
    }
    /// <summary>
    /// Returns true regardless of plugin; DrawCirclePluginIsNotReady returns the opposite constant.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool DrawCirclePluginIsReady(DrawCirclePluginNative* plugin)
    {
        return true;
    }
    /// <summary>
    /// Runs ahxc on the pair, then frees 32 bytes with delete when bit 0 of flags is set, following
    /// the same flag rule as DeallocateCghIfFlagged. Returns the original address.
    /// </summary>
    internal static unsafe void* DeleteHelpPair(HelpDimensionPair* self, uint flags)
    {
        ahxc(self);
        if ((flags & 1) != 0)
            delete(self, 32ul);
        return (void*)self;
    }
    /// <summary>
    /// Empty body; the HGM_Point3D overload has no effect either.
    /// </summary>
    internal static unsafe void DrawCirclePluginAtPoint(DrawCirclePluginNative* plugin, HGM_Point3D* pointOnScene)
    {
    }
    /// <summary>
    /// Stores the plugin pointer in the record's first field and returns the record. The record
    /// holds a reference, not a copy, of the plugin.
    /// </summary>
    internal static unsafe NativeLayouts.Group36.NativeRecord125* MakeClaFromPlugin(NativeLayouts.Group36.NativeRecord125* self, DrawCirclePluginNative* _This)
    {
        *(DrawCirclePluginNative**)self = _This;
        return self;
    }
    /// <summary>
    /// Same store-and-return pattern for the clk record.
    /// </summary>
    internal static unsafe cb.__l8.clk* MakeClkFromPlugin(cb.__l8.clk* self, DrawCirclePluginNative* _This)
    {
        *(DrawCirclePluginNative**)self = _This;
        return self;
    }
    /// <summary>
    /// Stores the canvas pointer in the record's first field; no reference is added.
    /// </summary>
    internal static unsafe NativeLayouts.Group19.NativeRecord105* MakeCllFromCanvas(NativeLayouts.Group19.NativeRecord105* self, IHGM_Canvas* canvas)
    {
        *(IHGM_Canvas**)self = canvas;
        return self;
    }
    /// <summary>
    /// Returns false regardless of plugin.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool DrawCirclePluginIsNotReady(DrawCirclePluginNative* plugin)
    {
        return false;
    }
    /// <summary>
    /// Empty body: the cgh elements between first and last are not passed to afjt.
    /// </summary>
    internal static unsafe void DestroyCgiRange(Native.cgi* self, Native.cgh* first, Native.cgh* last)
    {
    }
    /// <summary>
    /// Views the block as a cgh** slot, so dereferencing reads its first field.
    /// </summary>
    internal static unsafe Native.cgh** ChaAsCghPointerPointer(Native.NativeBlock24Part03* self)
    {
        return (Native.cgh**)self;
    }
    /// <summary>
    /// Limit of 2^58 − 1 elements. Times the 64-byte cgh element size, the product fits in 64 bits.
    /// </summary>
    internal static unsafe ulong CgiMaxSize(Native.cgi* self)
    {
        return 288230376151711743L;
    }
    /// <summary>
    /// Same 2^58 − 1 limit; the tag is not read.
    /// </summary>
    internal static unsafe ulong ChxMaxSize(Native.chx* self, Native.NilTag nil)
    {
        return 288230376151711743L;
    }
    /// <summary>
    /// Requests _Count elements of 64 bytes from adbl. The elements are not constructed.
    /// </summary>
    internal static unsafe Native.cgh* AllocateCghBuffer(Native.chx* self, ulong _Count)
    {
        return (Native.cgh*)adbl(_Count, 64ul, true);
    }
    /// <summary>
    /// Same-address cast; the three helpers below are further plain retypings.
    /// </summary>
    internal static unsafe Native.NativeBlock24Part133* ChaAsChb(Native.NativeBlock24Part03* self)
    {
        return (Native.NativeBlock24Part133*)self;
    }
    internal static unsafe Native.chx* ChaAsChx2(Native.NativeBlock24Part03* self)
    {
        return (Native.chx*)self;
    }
    internal static unsafe Native.NativeBlock24Part133* ChwAsChb2(Native.chw* self)
    {
        return (Native.NativeBlock24Part133*)self;
    }
    internal static unsafe Native.chx* ChwAsChxAlt(Native.chw* self)
    {
        return (Native.chx*)self;
    }
    /// <summary>
    /// Same 2^58 − 1 limit, taken through the allocator.
    /// </summary>
    internal static unsafe ulong CiiMaxSize(Native.cii* _Al)
    {
        return 288230376151711743L;
    }
    /// <summary>
    /// Same 64-byte request as AllocateCghBuffer through a cii.
    /// </summary>
    internal static unsafe Native.cgh* AllocateCiiCghBuffer(Native.cii* self, ulong _Count)
    {
        return (Native.cgh*)adbl(_Count, 64ul, true);
    }
    /// <summary>
    /// Same constant as CiiMaxSize.
    /// </summary>
    internal static unsafe ulong CiiMaxSizeAlt(Native.cii* self)
    {
        return 288230376151711743L;
    }
    /// <summary>
    /// Returns the cgh pointer unchanged; CghRef is identical.
    /// </summary>
    internal static unsafe Native.cgh* CghValue(Native.cgh* _Val)
    {
        return _Val;
    }
    internal static unsafe Native.cgh* CghRef(Native.cgh* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Reinterprets self as a chx and delegates copying the cgh range into _Ptr to afob, returning
    /// its result.
    /// </summary>
    internal static unsafe Native.cgh* UninitializedCopyCgh(Native.cgi* self, Native.cgh* _First, Native.cgh* _Last, Native.cgh* _Ptr)
    {
        return afob(_First, _Last, _Ptr, (Native.chx*)self);
    }
    /// <summary>
    /// The Cla and Clk Ref and Value helpers here return their argument unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group36.NativeRecord125* ClaRef(NativeLayouts.Group36.NativeRecord125* _Arg)
    {
        return _Arg;
    }
    internal static unsafe cb.__l8.clk* ClkRef(cb.__l8.clk* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.Group36.NativeRecord125* ClaValue(NativeLayouts.Group36.NativeRecord125* _Arg)
    {
        return _Arg;
    }
    internal static unsafe cb.__l8.clk* ClkValue(cb.__l8.clk* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the source pointer unchanged.
    /// </summary>
    internal static unsafe Native.cgh* CghSource(Native.cgh* _Src)
    {
        return _Src;
    }
    /// <summary>
    /// Stores _Src at _Dest and returns _Dest for chaining.
    /// </summary>
    internal static unsafe Native.cgh** AssignCghPointer(Native.cgh** _Dest, Native.cgh* _Src)
    {
        *(Native.cgh**)_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// 16-byte element release through a cnc.
    /// </summary>
    internal static unsafe void DeallocateCncBuffer(Native.cnc* self, Native.cna* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// 16-byte element release through a cnd.
    /// </summary>
    internal static unsafe void DeallocateCndBuffer(Native.cnd* self, Native.cnb* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// Same-address cast; the next two helpers give the ForIteration and NullableBase views of cne.
    /// </summary>
    internal static unsafe cb.__l8.clk* CneAsClk(Native.cne* self)
    {
        return (cb.__l8.clk*)self;
    }
    internal static unsafe cb.__l8.clk* CneAsClkForIteration(Native.cne* self)
    {
        return (cb.__l8.clk*)self;
    }
    internal static unsafe Native.NullableBase* CneAsZb(Native.cne* self)
    {
        return (Native.NullableBase*)self;
    }
    /// <summary>
    /// 16-byte element release through a cnf.
    /// </summary>
    internal static unsafe void DeallocateCnfBuffer(Native.cnf* self, Native.cna* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// Same-address cast; the next two helpers give the ForIteration and NullableBase views of cng.
    /// </summary>
    internal static unsafe NativeLayouts.Group36.NativeRecord125* CngAsCla(Native.cng* self)
    {
        return (NativeLayouts.Group36.NativeRecord125*)self;
    }
    internal static unsafe NativeLayouts.Group36.NativeRecord125* CngAsClaForIteration(Native.cng* self)
    {
        return (NativeLayouts.Group36.NativeRecord125*)self;
    }
    internal static unsafe Native.NullableBase* CngAsZb(Native.cng* self)
    {
        return (Native.NullableBase*)self;
    }
    /// <summary>
    /// 16-byte element release through a cnh.
    /// </summary>
    internal static unsafe void DeallocateCnhBuffer(Native.cnh* self, Native.cnb* _Ptr, ulong _Count)
    {
        adbm((void*)_Ptr, (ulong)_Count, 16ul);
    }
    /// <summary>
    /// Same-address conversion to an untyped pointer.
    /// </summary>
    internal static unsafe void* CfxAsVoidPointerAlt(Native.cfx* self)
    {
        return (void*)self;
    }
    /// <summary>
    /// Returns true without reading the record.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ClaIsReady(NativeLayouts.Group36.NativeRecord125* _Arg)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe Native.cnd* AssignCnd(Native.cnd* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns true without reading the record.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ClkIsReady(cb.__l8.clk* _Arg)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores _Right; AssignCncAlt and AssignCndAlt do the same.
    /// </summary>
    internal static unsafe Native.cnc* AssignCnc(Native.cnc* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns the cgh pointer unchanged.
    /// </summary>
    internal static unsafe Native.cgh* CghValueAlt(Native.cgh* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.cnc* AssignCncAlt(Native.cnc* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns the clk pointer unchanged.
    /// </summary>
    internal static unsafe cb.__l8.clk* ClkValue2(cb.__l8.clk* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Forwards record and canvas to afmo; context is unused.
    /// </summary>
    internal static unsafe void ConstructClkFromCanvas(Native.ExecutionContext context, cb.__l8.clk* record, IHGM_Canvas* canvas)
    {
        afmo(record, canvas);
    }
    internal static unsafe Native.cnd* AssignCndAlt(Native.cnd* self, Native.NullableBase* _Right)
    {
        return self;
    }
    /// <summary>
    /// Returns the record pointer unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group36.NativeRecord125* ClaValueAlt(NativeLayouts.Group36.NativeRecord125* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Same-address casts to NullableBase for cne and cng.
    /// </summary>
    internal static unsafe Native.NullableBase* CneAsZbForIteration(Native.cne* self)
    {
        return (Native.NullableBase*)self;
    }
    internal static unsafe Native.NullableBase* CngAsZbForIteration(Native.cng* self)
    {
        return (Native.NullableBase*)self;
    }
    /// <summary>
    /// Returns the record pointers unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.Group36.NativeRecord125* ClaRefAlt(NativeLayouts.Group36.NativeRecord125* _Arg)
    {
        return _Arg;
    }
    internal static unsafe cb.__l8.clk* ClkRefAlt(cb.__l8.clk* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Makes the same afmo call as ConstructClkFromCanvas, without a context.
    /// </summary>
    internal static unsafe void SetClkCanvas(cb.__l8.clk* _Obj, IHGM_Canvas* canvas)
    {
        afmo(_Obj, canvas);
    }
    /// <summary>
    /// Returns true; item and comparer are not read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ClaIsReadyWithTag(NativeLayouts.Group36.NativeRecord125* item, Native.Comparer comparer)
    {
        return true;
    }
    /// <summary>
    /// Returns self and ignores right.
    /// </summary>
    internal static unsafe Native.cnh* AssignCnh(Native.cnh* self, Native.NullableBase* right)
    {
        return self;
    }
}
