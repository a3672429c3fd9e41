/*
 * Low-level helpers let the selection and snap plugins work with native memory, where each handle,
 * iterator or stored pointer is a single 64-bit address read from or written to the first 8 bytes
 * of a block. Iterators step by fixed strides: 8 bytes for SnapPointsGroup pointers and 24 bytes
 * for TranslatedReferencePoint records. Buffers are allocated through adbl and released through
 * adbm with matching element sizes of 8, 16 or 24 bytes, and the maximum-count helpers return the
 * largest count whose byte size still fits in 64 bits. The few methods with real logic are the
 * radius key filter, the selectable-group test, the ortho helper step and the pow shortcuts; many
 * of the event hooks have empty bodies.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{

	/// <summary>
	/// Copies the 8-byte address held at source into the slot at _Ptr, but only when _Ptr is
	/// non-null. A null destination is a silent no-op. Source is read without a check, and the
	/// allocator argument is never touched.
	/// </summary>
	internal static unsafe void AssignGroupPointerIfNotNull(Native.AllocatorDbh* @_Al, HGM_Group** @_Ptr, HGM_Group** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	internal static unsafe HGM_Group** PassThroughGroupPointer(HGM_Group** @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe void AssignGroupPointerIfNotNullAlt(Native.AllocatorDbh* @_Al, HGM_Group** @_Ptr, HGM_Group** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	internal static unsafe void NoOpFstRangeCopy(Native.fst* first, Native.fst* last, Native.fti* destination, Native.AllocatorPc tag)
	{
	}

	/// <summary>
	/// Reads the first 8 bytes of the block as an address and returns it as a group-pointer slot.
	/// WriteGroupPointer does the reverse.
	/// </summary>
	internal static unsafe HGM_Group** ReadGroupPointer(Native.NativeBlock8Part62* @_Right)
	{
		return (HGM_Group**)*(long*)@_Right;
	}

	/// <summary>
	/// Stores the slot address as a 64-bit value in the block's first 8 bytes. It returns self so a
	/// caller can chain further calls on the same block.
	/// </summary>
	internal static unsafe Native.NativeBlock8Part62* WriteGroupPointer(Native.NativeBlock8Part62* self, HGM_Group** @_Right)
	{
		*(long*)self = (long)@_Right;
		return self;
	}

	internal static unsafe void AssignGroupPointerIfNotNullThird(Native.AllocatorDbh* self, HGM_Group** @_Ptr, HGM_Group** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	internal static unsafe void AssignGroupPointerIfNotNullFourth(Native.AllocatorDbh* self, HGM_Group** @_Ptr, HGM_Group** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	/// <summary>
	/// Returns the return buffer unchanged. Both range pointers are ignored, so nothing about the
	/// range is checked here.
	/// </summary>
	internal static unsafe Native._Really_trivial_ptr_iterator_tag* PassThroughIteratorTag(Native._Really_trivial_ptr_iterator_tag* __return_buffer, HGM_Group*** @_Left, HGM_Group*** @_Right)
	{
		return __return_buffer;
	}

	/// <summary>
	/// Subtraction binds tighter than the shift, so the byte gap between the two stored addresses
	/// is divided by 8 to give a count of 8-byte elements. For example, 0x1040 - 0x1000 = 64 bytes,
	/// and 64 &gt;&gt; 3 = 8 elements. A negative gap stays negative because the shift is
	/// arithmetic.
	/// </summary>
	internal static unsafe long CountElementsBetweenCgd(Native.NativeBlock8Part86* self, Native.NativeBlock8Part47* @_Right)
	{
		return *(long*)self - *(long*)@_Right >> 3;
	}

	/// <summary>
	/// Same 8-byte element count as CountElementsBetweenCgd, here with both operands of the same
	/// block type.
	/// </summary>
	internal static unsafe long CountElementsBetweenCfg(Native.NativeBlock8Part47* self, Native.NativeBlock8Part47* @_Right)
	{
		return *(long*)self - *(long*)@_Right >> 3;
	}

	/// <summary>
	/// Takes the address stored in the first 8 bytes and returns it as a PackedVectorSet pointer.
	/// The block itself is not reinterpreted.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* ReadKaPointer(Native.NativeBlock8Part86* @_Right)
	{
		return (Layouts.PackedVectorSet*)*(long*)@_Right;
	}

	internal static unsafe Native._Really_trivial_ptr_iterator_tag* PassThroughKaIteratorTag(Native._Really_trivial_ptr_iterator_tag* __return_buffer, Layouts.PackedVectorSet** @_Left, Layouts.PackedVectorSet** @_Right)
	{
		return __return_buffer;
	}

	internal static unsafe Layouts.PackedVectorSet* PassThroughKaPointer(Layouts.PackedVectorSet* @_Arg)
	{
		return @_Arg;
	}

	/// <summary>
	/// Binds the record to a canvas by writing the canvas address into the record's first 8 bytes.
	/// BindCanvasFyw, BindCanvasGbh, BindCanvasGbi and BindCanvasGfo do the same for their own
	/// record types.
	/// </summary>
	internal static unsafe NativeLayouts.Group26.NativeRecord112* BindCanvasFvk(NativeLayouts.Group26.NativeRecord112* self, IHGM_Canvas* canvas)
	{
		*(long*)self = (long)canvas;
		return self;
	}

	/// <summary>
	/// Only key codes 27 and 46 do anything: they reach asmx together with the code, so asmx
	/// receives which of the two was pressed. The modifier flags and stopPropagate are never read
	/// or written. The outcome is the same with any modifier combination, and stopPropagate keeps
	/// whatever value the caller gave it.
	/// </summary>
	internal static unsafe void HandleRadiusKeyPress(RadiusDistancePluginNative* plugin, int keyCode, bool* stopPropagate, [MarshalAs(UnmanagedType.U1)] bool altPressed, [MarshalAs(UnmanagedType.U1)] bool shiftPressed, [MarshalAs(UnmanagedType.U1)] bool ctrlPressed)
	{
		switch (keyCode)
		{
			case 27:
			case 46:
				asmx(plugin, keyCode);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Empty body: a picked 3D point is accepted and nothing changes.
	/// </summary>
	internal static unsafe void OnSelectionPointPicked3D(SelectionIn3DPluginNative* plugin, HGM_Point3D* pointOnScene)
	{
	}

	internal static unsafe NativeLayouts.Group27.NativeRecord113* BindCanvasFyw(NativeLayouts.Group27.NativeRecord113* self, IHGM_Canvas* canvas)
	{
		*(long*)self = (long)canvas;
		return self;
	}

	internal static unsafe void OnSelectionBaseAdded(SelectionPluginNative* plugin, HGM_Base* item)
	{
	}

	internal static unsafe void OnSelectionSceneAdded(SelectionPluginNative* plugin, HGM_Scene* item)
	{
	}

	internal static unsafe void OnSelectionPointChanged(SelectionPluginNative* plugin, Layouts.PackedVectorSet* pointOnScene)
	{
	}

	/// <summary>
	/// Decides whether a group may be selected. A null group gives false. A group whose type from
	/// atvm is DRAWING gives true only when auex reports DERIVED or POLYLINE. Every other case
	/// falls through to false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSelectableDrawingGroup(SelectionPluginNative* plugin, HGM_Group* group)
	{
		// The null check runs first so that atvm is never handed a null group.
		if (group == null)
		{
			return 0 != 0;
		}
		if (atvm(group) == OBJECT_GROUP_TYPE.DRAWING)
		{
			// atzq's result is reinterpreted as drawing-type information; this is valid only for
			// groups already known to be DRAWING.
			H_DrawingTypeInformation* activeDrawingsInformation = (H_DrawingTypeInformation*)atzq(group);
			// Only these two kinds are accepted. Any other drawing kind leaves the switch and
			// reaches the final false.
			switch (auex(activeDrawingsInformation))
			{
				case DRAWING_TYPES_INFORMATION.DERIVED:
				case DRAWING_TYPES_INFORMATION.POLYLINE:
				{
					return 1 != 0;
				}
			}
		}
		return 0 != 0;
	}

	internal static unsafe NativeLayouts.Group29.NativeRecord116* BindCanvasGbh(NativeLayouts.Group29.NativeRecord116* self, IHGM_Canvas* canvas)
	{
		*(long*)self = (long)canvas;
		return self;
	}

	internal static unsafe NativeLayouts.Group29.NativeRecord115* BindCanvasGbi(NativeLayouts.Group29.NativeRecord115* self, IHGM_Canvas* canvas)
	{
		*(long*)self = (long)canvas;
		return self;
	}

	/// <summary>
	/// Hands self to asqy reinterpreted as Native.gbv*, so the two types must share a layout at the
	/// start. It returns the same pointer for chaining.
	/// </summary>
	internal static unsafe Native.gbo* ClearNodeAndReturn(Native.gbo* self)
	{
		asqy((Native.gbv*)self);
		return self;
	}

	/// <summary>
	/// Reads the address stored in self and adds 0x20 bytes. The result therefore points 32 bytes
	/// into the object self refers to, not into self. For example, a stored 0x5000 yields 0x5020.
	/// </summary>
	internal static unsafe Native.gbp* GetSentinelNode(Native.gbo* self)
	{
		return (Native.gbp*)(*(long*)self + 0x20L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNotSameNodeIterator(Native.gbq* self, Native.gbq* @_Right)
	{
		// Iterators are compared only by their first 8 bytes, the node address. Any other data in
		// the structs plays no part.
		return (byte)((*(long*)self != *(long*)@_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Copies the stored node address from source into the return buffer and returns the buffer,
	/// not source.
	/// </summary>
	internal static unsafe Native.gbo* CopyNodeIterator(Native.gbr* source, Native.gbo* __return_buffer)
	{
		*(long*)__return_buffer = *(long*)source;
		return __return_buffer;
	}

	internal static unsafe void DestroyNodeAllocator(Native.hz* self, Native.AllocatorBhj* @_Al)
	{
	}

	/// <summary>
	/// Only the node address is stored. The _Plist argument is ignored, so the iterator keeps no
	/// link to its list.
	/// </summary>
	internal static unsafe Native.gbo* SetNodeIterator(Native.gbo* self, Native.gbs* _Pnode, Native.gbt* _Plist)
	{
		*(long*)self = (long)_Pnode;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSameNodeIterator(Native.gbq* self, Native.gbq* @_Right)
	{
		return (byte)((*(long*)self == *(long*)@_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Same asqy call as ClearNodeAndReturn, applied to the gbq iterator type.
	/// </summary>
	internal static unsafe Native.gbq* ResetNodeIterator(Native.gbq* self)
	{
		asqy((Native.gbv*)self);
		return self;
	}

	/// <summary>
	/// Same +0x20 offset as GetSentinelNode; a change to one offset should be matched in the other.
	/// </summary>
	internal static unsafe Native.gbp* GetSentinelHead(Native.gbq* self)
	{
		return (Native.gbp*)(*(long*)self + 0x20L);
	}

	/// <summary>
	/// Pure reinterpretation: no memory is read or written. The caller must pass memory that really
	/// has the target layout.
	/// </summary>
	internal static unsafe Native.gbs** CastToNodeLinkPointer(Native.gbu* self)
	{
		return (Native.gbs**)self;
	}

	internal static unsafe Native.gbt* CastToListLink(Native.gbu* self)
	{
		return (Native.gbt*)self;
	}

	/// <summary>
	/// Unlike CastToNodeLinkPointer, this dereferences self and returns the address stored there,
	/// not self's own address.
	/// </summary>
	internal static unsafe Native.gbs** ReadNodeLinkPointer(Native.gbr* self)
	{
		return (Native.gbs**)*(long*)self;
	}

	internal static unsafe H_LinkedGroup*** CastToLinkedGroupPointer(Native.ftf* self)
	{
		return (H_LinkedGroup***)self;
	}

	internal static unsafe Native.gbx* CastToNodeBase(Native.gbw* self)
	{
		return (Native.gbx*)self;
	}

	internal static unsafe Native.gbt* CastToListNode(Native.gbx* self)
	{
		return (Native.gbt*)self;
	}

	/// <summary>
	/// Same store as SetNodeIterator, for the gbq type; _Plist is again discarded.
	/// </summary>
	internal static unsafe Native.gbq* SetNodeIteratorAlt(Native.gbq* self, Native.gbs* _Pnode, Native.gbt* _Plist)
	{
		*(long*)self = (long)_Pnode;
		return self;
	}

	internal static unsafe Native.gbs** CastToNodeLinkPointerAlt(Native.gbu* self)
	{
		return (Native.gbs**)self;
	}

	internal static unsafe Native.gbs** CastNodeToLinkPointer(Native.gbs* _Pnode)
	{
		return (Native.gbs**)_Pnode;
	}

	internal static unsafe Native.NativeBlock24Part108* CastToGroupLink(Native.ftf* self)
	{
		return (Native.NativeBlock24Part108*)self;
	}

	/// <summary>
	/// Stores only the node address in the first 8 bytes, as the other Set*Iterator helpers do.
	/// </summary>
	internal static unsafe Native.gbv* SetTreeIterator(Native.gbv* self, Native.gbs* _Pnode, Native.gbt* _Plist)
	{
		*(long*)self = (long)_Pnode;
		return self;
	}

	internal static unsafe Native.gbs** CastNodeToLinkPointerAlt(Native.gbs* _Pnode)
	{
		return (Native.gbs**)_Pnode;
	}

	internal static unsafe Native.gbt* CastToListLinkAlt(Native.gbu* self)
	{
		return (Native.gbt*)self;
	}

	internal static unsafe Native.NativeBlock24Part108* CastToGroupLinkAlt(Native.ftl* self)
	{
		return (Native.NativeBlock24Part108*)self;
	}

	internal static unsafe Native.gbx* CastToNodeBaseAlt(Native.gbw* self)
	{
		return (Native.gbx*)self;
	}

	internal static unsafe Native.gbt* CastToListNodeAlt(Native.gbx* self)
	{
		return (Native.gbt*)self;
	}

	internal static unsafe Native.NodeGk* PassThroughGk(Native.NodeGk* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe Native.NodeGk* PassThroughGkAlt(Native.NodeGk* @_Arg)
	{
		return @_Arg;
	}

	/// <summary>
	/// self is the output: asrz receives it together with left and right in that order, and self is
	/// returned. Swapping left and right passes the operands to asrz in reverse.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* SubtractPointsOnScene(Layouts.PackedVectorSet* self, Layouts.PackedVectorSet* left, Layouts.PackedVectorSet* right)
	{
		asrz(self, left, right);
		return self;
	}

	/// <summary>
	/// Same output-in-self pattern as SubtractPointsOnScene, delegating to asry.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* AddPointsOnScene(Layouts.PackedVectorSet* self, Layouts.PackedVectorSet* left, Layouts.PackedVectorSet* right)
	{
		asry(self, left, right);
		return self;
	}

	/// <summary>
	/// Returns false for any inputs; neither argument is read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLessThanAlwaysFalse(Native.AllocatorBhj* @_Left, Native.AllocatorBhj* @_Right)
	{
		return 0 != 0;
	}

	internal static unsafe void ResetEmptyRange(Native.AllocatorBhj* @_Left, Native.AllocatorBhj* @_Right)
	{
	}

	/// <summary>
	/// Returns true for any inputs; neither argument is read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLessThanAlwaysTrue(Native.AllocatorBhj* @_Left, Native.AllocatorBhj* @_Right)
	{
		return 1 != 0;
	}

	internal static unsafe void ResetEmptyRangeWithTag(Native.AllocatorBhj* @_Left, Native.AllocatorBhj* @_Right, Native.AllocatorPc tag)
	{
	}

	/// <summary>
	/// Length is computed entirely by assi; this wrapper adds no checks.
	/// </summary>
	internal static unsafe double ComputeVectorLength(Layouts.RawBlock16* v) => assi(v);

	/// <summary>
	/// Returns self unchanged and ignores _Right.
	/// </summary>
	internal static unsafe Native.AllocatorBhj* PassThroughBhj(Native.AllocatorBhj* self, Native.AllocatorBhj* @_Right)
	{
		return self;
	}

	/// <summary>
	/// Reports equality for any pair of allocators; neither argument is read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AlwaysEqualBhl(Native.AllocatorBhl* left, Native.AllocatorBhl* right)
	{
		return 1 != 0;
	}

	/// <summary>
	/// Squaring takes a direct multiply instead of Math.Pow. For example, pow(3.0, 2) returns 9.0,
	/// and pow(2.0, 3) goes to Math.Pow, giving 8.0.
	/// </summary>
	internal static double pow(double value, int exponent)
	{
		return exponent == 2 ? value * value : Math.Pow(value, exponent);
	}

	/// <summary>
	/// Exponent 2 is squared in double and narrowed back to float, for example 3f becomes 9.0 and
	/// then 9f. Any other exponent is passed to powf.
	/// </summary>
	internal static float pow(float value, int exponent)
	{
		if (exponent != 2)
		{
			return powf(value, exponent);
		}
		// Widening first means the product is formed in double precision before the single
		// rounding to float.
		double widened = value;
		return (float)(widened * widened);
	}

	/// <summary>
	/// Reinterprets an ftd as a 24-byte block; no data moves.
	/// </summary>
	internal static unsafe Native.NativeBlock24Part102* CastToFteFromFtd(Native.ftd* self)
	{
		return (Native.NativeBlock24Part102*)self;
	}

	internal static unsafe Native.gdt* CastToGdtFromFtd(Native.ftd* self)
	{
		return (Native.gdt*)self;
	}

	internal static unsafe Native.NativeBlock24Part102* CastToFteFromFtk(Native.ftk* self)
	{
		return (Native.NativeBlock24Part102*)self;
	}

	internal static unsafe Native.gdt* CastToGdtFromFtk(Native.ftk* self)
	{
		return (Native.gdt*)self;
	}

	internal static unsafe HGM_Line* PassThroughLine(HGM_Line* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe HGM_Point3D* PassThroughPoint3D(HGM_Point3D* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe HGM_Line* PassThroughLinePointer(HGM_Line* @_Ptr)
	{
		return @_Ptr;
	}

	/// <summary>
	/// Empty body: the before and after insert points are accepted and ignored.
	/// </summary>
	internal static unsafe void OnSnapPointMoved(SnapPluginNative* plugin, HGM_Point3D* insertPointBeforeMove, HGM_Point3D* insertPointAfterMove)
	{
	}

	/// <summary>
	/// Stores the group slot address in the record's first 8 bytes and returns the record.
	/// </summary>
	internal static unsafe NativeLayouts.Group34.NativeRecord121* BindGroupIteratorL3(NativeLayouts.Group34.NativeRecord121* self, HGM_Group** group)
	{
		*(long*)self = (long)group;
		return self;
	}

	internal static unsafe NativeLayouts.Group33.NativeRecord120* BindGroupIteratorL18(NativeLayouts.Group33.NativeRecord120* self, HGM_Group** group)
	{
		*(long*)self = (long)group;
		return self;
	}

	internal static unsafe void OnSnapPointPicked(SnapPluginNative* plugin, Layouts.PackedVectorSet* pointOnScene)
	{
	}

	internal static unsafe NativeLayouts.Group30.NativeRecord117* BindCanvasGfo(NativeLayouts.Group30.NativeRecord117* self, IHGM_Canvas* canvas)
	{
		*(long*)self = (long)canvas;
		return self;
	}

	internal static unsafe void OnSnapSceneAdded(SnapPointVisualizer* visualizer, HGM_Scene* item)
	{
	}

	/// <summary>
	/// Compares only the first 8 bytes, the current element address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNotSameSnapNode(Native.NativeBlock8Part42* self, Native.NativeBlock8Part42* @_Right)
	{
		return (byte)((*(long*)self != *(long*)@_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Advances the stored address by 8 bytes, one SnapPointsGroup pointer, which matches the
	/// 8-byte size used in AllocateSnapGroups. For example, 0x2000 becomes 0x2008.
	/// </summary>
	internal static unsafe Native.NativeBlock8Part82* AdvanceSnapIterator(Native.NativeBlock8Part82* self)
	{
		*(long*)self += 8L;
		return self;
	}

	/// <summary>
	/// Returns the stored address as a pointer to the current SnapPointsGroup pointer slot, not the
	/// group itself.
	/// </summary>
	internal static unsafe SnapPointVisualizer.SnapPointsGroup** GetSnapPointsGroupPointer(Native.NativeBlock8Part82* self)
	{
		return (SnapPointVisualizer.SnapPointsGroup**)*(long*)self;
	}

	/// <summary>
	/// Copies source's stored address into result and returns result.
	/// </summary>
	internal static unsafe Native.NativeBlock8Part82* CopySnapIterator(Native.ghu* source, Native.NativeBlock8Part82* result)
	{
		*(long*)result = *(long*)source;
		return result;
	}

	/// <summary>
	/// Clearing is done entirely by aswy.
	/// </summary>
	internal static unsafe void ClearSnapIterator(Native.ghu* self)
	{
		aswy(self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNotSameSnapLink(Native.NativeBlock8Part43* self, Native.NativeBlock8Part43* @_Right)
	{
		return (byte)((*(long*)self != *(long*)@_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Advances by 24 bytes, one TranslatedReferencePoint record, the same size
	/// AllocateTranslatedPoints passes to adbl. From a base of 0x3000, two steps reach 0x3030.
	/// </summary>
	internal static unsafe Native.NativeBlock8Part83* AdvanceTranslatedPoint(Native.NativeBlock8Part83* self)
	{
		*(long*)self += 24L;
		return self;
	}

	/// <summary>
	/// Reads the current record's address from the iterator's first 8 bytes.
	/// </summary>
	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* GetTranslatedReferencePoint(Native.NativeBlock8Part83* self)
	{
		return (SnapPointVisualizer.TranslatedReferencePoint*)*(long*)self;
	}

	internal static unsafe Native.NativeBlock8Part83* CopyTranslatedIterator(Native.ghx* source, Native.NativeBlock8Part83* result)
	{
		*(long*)result = *(long*)source;
		return result;
	}

	/// <summary>
	/// Clearing is done entirely by asxk.
	/// </summary>
	internal static unsafe void ClearTranslatedIterator(Native.ghx* self)
	{
		asxk(self);
	}

	/// <summary>
	/// Passes position 0 and count ulong.MaxValue to adpm, so the span requested starts at the
	/// beginning and has no upper limit on length.
	/// </summary>
	internal static unsafe Native.ga* CopyAssignRange(Native.ga* self, Native.ga* @_Right)
	{
		return adpm(self, @_Right, 0ul, ulong.MaxValue);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSameSnapNode(Native.NativeBlock8Part42* self, Native.NativeBlock8Part42* @_Right)
	{
		return (byte)((*(long*)self == *(long*)@_Right) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Same 8-byte stride as AdvanceSnapIterator, on the NativeBlock8Part42 iterator type.
	/// </summary>
	internal static unsafe Native.NativeBlock8Part42* AdvanceSnapNodeIterator(Native.NativeBlock8Part42* self)
	{
		*(long*)self += 8L;
		return self;
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup** GetSnapNodeGroupPointer(Native.NativeBlock8Part42* self)
	{
		return (SnapPointVisualizer.SnapPointsGroup**)*(long*)self;
	}

	/// <summary>
	/// Stores only the element address; _Pvector is ignored.
	/// </summary>
	internal static unsafe Native.NativeBlock8Part82* SetSnapGroupIterator(Native.NativeBlock8Part82* self, SnapPointVisualizer.SnapPointsGroup** _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup*** CastToSnapGroupPointer(Native.ghy* self)
	{
		return (SnapPointVisualizer.SnapPointsGroup***)self;
	}

	internal static unsafe Native.NativeBlock24Part124* CastToSnapGroupBase(Native.ghy* self)
	{
		return (Native.NativeBlock24Part124*)self;
	}

	internal static unsafe Native.gia* CastToSnapGroupAllocator(Native.ghy* self)
	{
		return (Native.gia*)self;
	}

	/// <summary>
	/// Empty body: the given range is neither read nor modified.
	/// </summary>
	internal static unsafe void ResetSnapGroupRange(Native.ghu* self, SnapPointVisualizer.SnapPointsGroup** first, SnapPointVisualizer.SnapPointsGroup** last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSameSnapLink(Native.NativeBlock8Part43* self, Native.NativeBlock8Part43* @_Right)
	{
		return (byte)((*(long*)self == *(long*)@_Right) ? 1 : 0) != 0;
	}

	internal static unsafe Native.NativeBlock8Part43* AdvanceTranslatedLink(Native.NativeBlock8Part43* self)
	{
		*(long*)self += 24L;
		return self;
	}

	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* GetTranslatedLinkPoint(Native.NativeBlock8Part43* self)
	{
		return (SnapPointVisualizer.TranslatedReferencePoint*)*(long*)self;
	}

	internal static unsafe Native.NativeBlock8Part83* SetTranslatedIterator(Native.NativeBlock8Part83* self, SnapPointVisualizer.TranslatedReferencePoint* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint** CastToTranslatedPointPointer(Native.gic* self)
	{
		return (SnapPointVisualizer.TranslatedReferencePoint**)self;
	}

	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint** CastToTranslatedPointPointerAlt(Native.gic* self)
	{
		return (SnapPointVisualizer.TranslatedReferencePoint**)self;
	}

	internal static unsafe Native.NativeBlock24Part125* CastToTranslatedAllocator(Native.gic* self)
	{
		return (Native.NativeBlock24Part125*)self;
	}

	internal static unsafe void ClearTranslatedAllocator(Native.gic* self)
	{
	}

	internal static unsafe Native.NativeBlock24Part124* CastToSnapNodeBase(Native.gie* self)
	{
		return (Native.NativeBlock24Part124*)self;
	}

	internal static unsafe Native.gia* CastToSnapNodeList(Native.gie* self)
	{
		return (Native.gia*)self;
	}

	internal static unsafe void CompleteSnapNodeCopy(Native.NativeBlock8Part42* self, Native.NativeBlock8Part42* other)
	{
	}

	internal static unsafe Native.NativeBlock8Part42* SetSnapNodeIterator(Native.NativeBlock8Part42* self, SnapPointVisualizer.SnapPointsGroup** _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	/// <summary>
	/// Releases through adbm with an element size of 8. This must stay equal to the size
	/// AllocateSnapGroups passes to adbl for the same buffer.
	/// </summary>
	internal static unsafe void DeallocateSnapGroups(Native.gia* self, SnapPointVisualizer.SnapPointsGroup** _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 8ul);
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup*** CastToSnapGroupArray(Native.ghy* self)
	{
		return (SnapPointVisualizer.SnapPointsGroup***)self;
	}

	internal static unsafe void ClearSnapGroupBuffer(Native.ghy* self)
	{
	}

	internal static unsafe void InsertSnapGroupRange(Native.ghu* self, SnapPointVisualizer.SnapPointsGroup** _First, SnapPointVisualizer.SnapPointsGroup** _Last)
	{
	}

	/// <summary>
	/// 2305843009213693951 equals ulong.MaxValue divided by 8, rounded down. Multiplying that count
	/// by the 8-byte element size gives 18446744073709551608, which still fits in 64 bits.
	/// </summary>
	internal static unsafe ulong GetSnapGroupMaxSize(Native.ghu* self)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe Native.NativeBlock24Part125* CastToSnapAllocatorBase(Native.gif* self)
	{
		return (Native.NativeBlock24Part125*)self;
	}

	internal static unsafe void CompleteSnapLinkCopy(Native.NativeBlock8Part43* self, Native.NativeBlock8Part43* other)
	{
	}

	internal static unsafe Native.NativeBlock8Part43* SetTranslatedLinkIterator(Native.NativeBlock8Part43* self, SnapPointVisualizer.TranslatedReferencePoint* _Parg, Native._Container_base0* _Pvector)
	{
		*(long*)self = (long)_Parg;
		return self;
	}

	/// <summary>
	/// Uses the 24-byte element size that matches AllocateTranslatedPoints.
	/// </summary>
	internal static unsafe void DeallocateTranslatedPoints(Native.gig* self, SnapPointVisualizer.TranslatedReferencePoint* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 24ul);
	}

	internal static unsafe Native.NativeBlock24Part125* CastToTranslatedAllocatorAlt(Native.gic* self)
	{
		return (Native.NativeBlock24Part125*)self;
	}

	internal static unsafe Native.gig* CastToTranslatedBuffer(Native.gic* self)
	{
		return (Native.gig*)self;
	}

	/// <summary>
	/// Same 8-byte-element limit as GetSnapGroupMaxSize; the tag argument is unused.
	/// </summary>
	internal static unsafe ulong GetSnapGroupMaxCount(Native.gia* self, Native.NilTag tag)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Requests _Count elements of 8 bytes from adbl with its third argument set to true, and
	/// reinterprets the result as an array of group pointers.
	/// </summary>
	internal static unsafe SnapPointVisualizer.SnapPointsGroup** AllocateSnapGroups(Native.gia* self, ulong _Count)
	{
		return (SnapPointVisualizer.SnapPointsGroup**)adbl(_Count, 8ul, true);
	}

	internal static unsafe Native.NativeBlock24Part124* CastToSnapGroupBaseAlt(Native.ghy* self)
	{
		return (Native.NativeBlock24Part124*)self;
	}

	internal static unsafe Native.gia* CastToSnapGroupAllocatorAlt(Native.ghy* self)
	{
		return (Native.gia*)self;
	}

	/// <summary>
	/// Same release as DeallocateSnapGroups, for the gii allocator type.
	/// </summary>
	internal static unsafe void DeallocateSnapGroupsAlt(Native.gii* self, SnapPointVisualizer.SnapPointsGroup** _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 8ul);
	}

	internal static unsafe Native.NativeBlock24Part125* CastToSnapAllocatorBaseAlt(Native.gif* self)
	{
		return (Native.NativeBlock24Part125*)self;
	}

	internal static unsafe Native.gig* CastToSnapBufferAlt(Native.gif* self)
	{
		return (Native.gig*)self;
	}

	internal static unsafe void DeallocateTranslatedPointsAlt(Native.gij* self, SnapPointVisualizer.TranslatedReferencePoint* _Ptr, ulong _Count)
	{
		adbm((void*)_Ptr, _Count, 24ul);
	}

	internal static unsafe Native.NativeBlock24Part124* CastToSnapNodeBaseAlt(Native.gie* self)
	{
		return (Native.NativeBlock24Part124*)self;
	}

	internal static unsafe Native.gia* CastToSnapNodeListAlt(Native.gie* self)
	{
		return (Native.gia*)self;
	}

	internal static unsafe ulong GetSnapGroupMaxCountAlt(Native.gii* @_Al)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Same 8-byte request as AllocateSnapGroups, for the gii allocator type.
	/// </summary>
	internal static unsafe SnapPointVisualizer.SnapPointsGroup** AllocateSnapGroupsAlt(Native.gii* self, ulong _Count)
	{
		return (SnapPointVisualizer.SnapPointsGroup**)adbl(_Count, 8ul, true);
	}

	internal static unsafe ulong GetSnapGroupMaxCountSecond(Native.gii* self)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup** PassThroughSnapGroupPointer(SnapPointVisualizer.SnapPointsGroup** _Val)
	{
		return _Val;
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup** PassThroughSnapGroupPointerAlt(SnapPointVisualizer.SnapPointsGroup** @_Ptr)
	{
		return @_Ptr;
	}

	/// <summary>
	/// Writes source's stored address into _Ptr only when _Ptr is non-null; the allocator is
	/// unused.
	/// </summary>
	internal static unsafe void AssignSnapGroupIfNotNull(Native.gia* self, SnapPointVisualizer.SnapPointsGroup** @_Ptr, SnapPointVisualizer.SnapPointsGroup** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	internal static unsafe void AssignSnapGroupIfNotNullAlt(Native.gia* self, SnapPointVisualizer.SnapPointsGroup** @_Ptr, SnapPointVisualizer.SnapPointsGroup** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	/// <summary>
	/// Empty body: nothing happens to the range or the allocator.
	/// </summary>
	internal static unsafe void NoOpSnapGroupRange(SnapPointVisualizer.SnapPointsGroup** _First, SnapPointVisualizer.SnapPointsGroup** _Last, Native.gia* @_Al)
	{
	}

	internal static unsafe Native.gia* PassThroughSnapAllocator(Native.gia* self)
	{
		return self;
	}

	internal static unsafe Native.gig* PassThroughTranslatedAllocator(Native.gig* self)
	{
		return self;
	}

	internal static unsafe void ResetTranslatedRange(Native.ghx* self, SnapPointVisualizer.TranslatedReferencePoint* first, SnapPointVisualizer.TranslatedReferencePoint* last)
	{
	}

	/// <summary>
	/// Like CopyAssignRange, but aszq also receives _Off as the start position inside self.
	/// </summary>
	internal static unsafe Native.ga* CopyAssignRangeAtOffset(Native.ga* self, ulong _Off, Native.ga* @_Right)
	{
		return aszq(self, _Off, @_Right, 0ul, ulong.MaxValue);
	}

	internal static unsafe Native.gii* PassThroughSnapAllocatorAlt(Native.gii* self)
	{
		return self;
	}

	/// <summary>
	/// 768614336404564650 equals ulong.MaxValue divided by 24, rounded down. That count times the
	/// 24-byte record size is 18446744073709551600, the largest such multiple within 64 bits.
	/// </summary>
	internal static unsafe ulong GetTranslatedMaxCount(Native.ghx* self)
	{
		return 768614336404564650ul;
	}

	internal static unsafe Native.gij* PassThroughTranslatedAllocatorAlt(Native.gij* self)
	{
		return self;
	}

	internal static unsafe ulong GetTranslatedMaxCountAlt(Native.gig* self, Native.NilTag tag)
	{
		return 768614336404564650ul;
	}

	/// <summary>
	/// Requests _Count records of 24 bytes from adbl with true as the third argument.
	/// </summary>
	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* AllocateTranslatedPoints(Native.gig* self, ulong _Count)
	{
		return (SnapPointVisualizer.TranslatedReferencePoint*)adbl(_Count, 24ul, true);
	}

	internal static unsafe Native.gig* CastToTranslatedBufferAlt(Native.gic* self)
	{
		return (Native.gig*)self;
	}

	internal static unsafe Native.gig* CastToTranslatedBufferSecond(Native.gif* self)
	{
		return (Native.gig*)self;
	}

	/// <summary>
	/// Same 24-byte limit as GetTranslatedMaxCount, for the gij allocator.
	/// </summary>
	internal static unsafe ulong GetTranslatedMaxCountSecond(Native.gij* @_Al)
	{
		return 768614336404564650ul;
	}

	/// <summary>
	/// Same 24-byte request as AllocateTranslatedPoints, for the gij allocator.
	/// </summary>
	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* AllocateTranslatedPointsAlt(Native.gij* self, ulong _Count)
	{
		return (SnapPointVisualizer.TranslatedReferencePoint*)adbl(_Count, 24ul, true);
	}

	internal static unsafe ulong GetTranslatedMaxCountThird(Native.gij* self)
	{
		return 768614336404564650ul;
	}

	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* PassThroughTranslatedPoint(SnapPointVisualizer.TranslatedReferencePoint* @_Ptr)
	{
		return @_Ptr;
	}

	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* PassThroughTranslatedPointAlt(SnapPointVisualizer.TranslatedReferencePoint* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe _GUID* PassThroughGuid(_GUID* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe HGM_Group** PassThroughGroupPointerAlt(HGM_Group** @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe Native.ga* PassThroughVectorPointer(Native.ga* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup** PassThroughSnapGroupPointerSecond(SnapPointVisualizer.SnapPointsGroup** @_Arg)
	{
		return @_Arg;
	}

	/// <summary>
	/// Null-guarded copy of one 8-byte address, like AssignSnapGroupIfNotNull; the allocator is
	/// unused.
	/// </summary>
	internal static unsafe void AssignSnapGroupFromAllocator(Native.gii* @_Al, SnapPointVisualizer.SnapPointsGroup** @_Ptr, SnapPointVisualizer.SnapPointsGroup** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup** PassThroughSnapGroupPointerThird(SnapPointVisualizer.SnapPointsGroup** @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe void AssignSnapGroupFromAllocatorAlt(Native.gii* @_Al, SnapPointVisualizer.SnapPointsGroup** @_Ptr, SnapPointVisualizer.SnapPointsGroup** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	/// <summary>
	/// Empty body: the range, allocator and tag are all ignored.
	/// </summary>
	internal static unsafe void NoOpSnapGroupRangeAlt(SnapPointVisualizer.SnapPointsGroup** first, SnapPointVisualizer.SnapPointsGroup** last, Native.gia* allocator, Native.AllocatorPc tag)
	{
	}

	/// <summary>
	/// Forwards the range and target to atbr, with self reinterpreted as the gig allocator type it
	/// expects.
	/// </summary>
	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* FindTranslatedPointInRange(Native.ghx* self, SnapPointVisualizer.TranslatedReferencePoint* _First, SnapPointVisualizer.TranslatedReferencePoint* _Last, SnapPointVisualizer.TranslatedReferencePoint* @_Ptr)
	{
		return atbr(_First, _Last, @_Ptr, (Native.gig*)self);
	}

	internal static unsafe sbyte* PassThroughSbytePointer(sbyte* _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Overwrites the iterator's stored address with _Right and returns the iterator.
	/// </summary>
	internal static unsafe Native.NativeBlock8Part82* SetSnapGroupIteratorValue(Native.NativeBlock8Part82* _Iter, SnapPointVisualizer.SnapPointsGroup** @_Right)
	{
		*(long*)_Iter = (long)@_Right;
		return _Iter;
	}

	internal static unsafe void AssignSnapGroupFromAllocatorSecond(Native.gii* self, SnapPointVisualizer.SnapPointsGroup** @_Ptr, SnapPointVisualizer.SnapPointsGroup** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	internal static unsafe void AssignSnapGroupFromAllocatorThird(Native.gii* self, SnapPointVisualizer.SnapPointsGroup** @_Ptr, SnapPointVisualizer.SnapPointsGroup** source)
	{
		if (@_Ptr != null)
		{
			*(long*)@_Ptr = *(long*)source;
		}
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup** PassThroughSnapGroupPointerFourth(SnapPointVisualizer.SnapPointsGroup** _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Writes _Src into the slot at _Dest and returns _Dest, so the caller gets the destination
	/// back for chaining.
	/// </summary>
	internal static unsafe SnapPointVisualizer.SnapPointsGroup*** StoreSnapGroupPointer(SnapPointVisualizer.SnapPointsGroup*** _Dest, SnapPointVisualizer.SnapPointsGroup** _Src)
	{
		*(long*)_Dest = (long)_Src;
		return _Dest;
	}

	internal static unsafe Native._Really_trivial_ptr_iterator_tag* PassThroughSnapIteratorTag(Native._Really_trivial_ptr_iterator_tag* __return_buffer, SnapPointVisualizer.SnapPointsGroup*** @_Left, SnapPointVisualizer.SnapPointsGroup*** @_Right)
	{
		return __return_buffer;
	}

	internal static unsafe SnapPointVisualizer.SnapPointsGroup** ReadSnapGroupPointer(Native.NativeBlock8Part82* self)
	{
		return (SnapPointVisualizer.SnapPointsGroup**)*(long*)self;
	}

	internal static unsafe Native.NativeBlock8Part82* WriteSnapGroupPointer(Native.NativeBlock8Part82* self, SnapPointVisualizer.SnapPointsGroup** @_Right)
	{
		*(long*)self = (long)@_Right;
		return self;
	}

	internal static unsafe Native.iq* PassThroughIqPointer(Native.iq* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* PassThroughTranslatedSource(SnapPointVisualizer.TranslatedReferencePoint* _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Same store as StoreSnapGroupPointer, for TranslatedReferencePoint pointers.
	/// </summary>
	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint** StoreTranslatedPointPointer(SnapPointVisualizer.TranslatedReferencePoint** _Dest, SnapPointVisualizer.TranslatedReferencePoint* _Src)
	{
		*(long*)_Dest = (long)_Src;
		return _Dest;
	}

	/// <summary>
	/// Returns self and ignores _Right.
	/// </summary>
	internal static unsafe Native.ia* PassThroughIaWithIq(Native.ia* self, Native.iq* @_Right)
	{
		return self;
	}

	internal static unsafe SnapPointVisualizer.TranslatedReferencePoint* PassThroughTranslatedArg(SnapPointVisualizer.TranslatedReferencePoint* @_Arg)
	{
		return @_Arg;
	}

	/// <summary>
	/// Empty body, unlike ApplyOrthoHelperDimensionPair: a single dimension filter never moves the
	/// current point.
	/// </summary>
	internal static unsafe void ApplyOrthoHelperDimension(OrthoHelper* helper, HelpDimension* dimensionFilter, double unitSize, Layouts.PackedVectorSet startPointOnScene, Layouts.PackedVectorSet* currentPointOnScene)
	{
	}

	/// <summary>
	/// Applies a dimension-pair filter to the current point and falls back to the ortho helper only
	/// when the filter reports false.
	/// </summary>
	internal static unsafe void ApplyOrthoHelperDimensionPair(OrthoHelper* helper, HelpDimensionPair* dimensionFilter, double unitSize, Layouts.PackedVectorSet startPointOnScene, Layouts.PackedVectorSet* currentPointOnScene)
	{
		// The flag is read before ahxn runs, so the branch below depends on the filter's state
		// before the current point was passed to it.
		bool filterApplies = ahxp(dimensionFilter);
		ahxn(dimensionFilter, currentPointOnScene);
		// atcp receives the start point by value and the current point by pointer. It is called
		// only when ahxp returned false.
		if (!filterApplies)
		{
			atcp(helper, unitSize, startPointOnScene, currentPointOnScene);
		}
	}

	/// <summary>
	/// Skips adcu when both pointers are the same object. It returns self either way.
	/// </summary>
	internal static unsafe Native.ga* AssignVectorIfDifferent(Native.ga* self, Native.ga* @_Right)
	{
		if (self != @_Right)
		{
			adcu(self, @_Right, 0ul, ulong.MaxValue);
		}
		return self;
	}

	internal static unsafe void NoOpHoRange(Native.ho* self, Native.ia* @_Al)
	{
	}

	/// <summary>
	/// Unlike AssignVectorIfDifferent, this calls adcu even when self and _Right are the same
	/// pointer.
	/// </summary>
	internal static unsafe Native.ga* CopyAssignVector(Native.ga* self, Native.ga* @_Right)
	{
		return adcu(self, @_Right, 0ul, ulong.MaxValue);
	}

	/// <summary>
	/// Returns x when x &gt;= 0 and -x otherwise; for example, -2.5f gives 2.5f. Negative zero
	/// passes the &gt;= test and is returned as is.
	/// </summary>
	internal static float AbsoluteValueFloat(float x)
	{
		return x >= 0f ? x : -x;
	}

	/// <summary>
	/// atcx does the copy into self, and self is returned for chaining.
	/// </summary>
	internal static unsafe Layouts.PackedVectorSet* CopyPointOnScene(Layouts.PackedVectorSet* self, Layouts.PackedVectorSet* x)
	{
		atcx(self, x);
		return self;
	}

	internal static unsafe void NoOpIaPair(Native.ia* @_Left, Native.ia* @_Right)
	{
	}

	internal static float AbsoluteValueFloatAlt(float x)
	{
		return x >= 0f ? x : -x;
	}

	internal static unsafe void NoOpIaPairWithTag(Native.ia* left, Native.ia* right, Native.Comparer comparer)
	{
	}

	/// <summary>
	/// Clearing is done entirely by atds.
	/// </summary>
	internal static unsafe void ClearDyeRange(Native.dye* self)
	{
		atds(self);
	}

	/// <summary>
	/// Clearing is done entirely by atdx.
	/// </summary>
	internal static unsafe void ClearDefRange(Native.RangeDef* self)
	{
		atdx(self);
	}

	internal static unsafe Native.glv* CastToGlvFromDyf(Native.NativeBlock24Part04* self)
	{
		return (Native.glv*)self;
	}

	internal static unsafe void NoOpDyf(Native.NativeBlock24Part04* self)
	{
	}

	internal static unsafe void NoOpDyeRange(Native.dye* self, Native.dyd* first, Native.dyd* last)
	{
	}

	internal static unsafe void NoOpDyeRangeAlt(Native.dye* self, Native.dyd* _First, Native.dyd* _Last)
	{
	}

	internal static unsafe Native.glv* CastToGlvFromEcp(Native.ecp* self)
	{
		return (Native.glv*)self;
	}

	/// <summary>
	/// Releases with an element size of 16, matching AllocateDydBuffer.
	/// </summary>
	internal static unsafe void DeallocateDydBuffer(Native.glv* self, Native.dyd* @_Ptr, ulong _Count)
	{
		adbm((void*)@_Ptr, _Count, 16ul);
	}

	internal static unsafe Native.dyd** CastToDydPointer(Native.NativeBlock24Part04* self)
	{
		return (Native.dyd**)self;
	}

	/// <summary>
	/// 1152921504606846975 equals ulong.MaxValue divided by 16, rounded down. Times 16 that gives
	/// 18446744073709551600, which still fits in 64 bits.
	/// </summary>
	internal static unsafe ulong GetDydMaxCount(Native.dye* self)
	{
		return 1152921504606846975ul;
	}

	internal static unsafe ulong GetDydMaxCountAlt(Native.glv* self, Native.NilTag tag)
	{
		return 1152921504606846975ul;
	}

	/// <summary>
	/// Requests _Count elements of 16 bytes from adbl with true as the third argument.
	/// </summary>
	internal static unsafe Native.dyd* AllocateDydBuffer(Native.glv* self, ulong _Count)
	{
		return (Native.dyd*)adbl(_Count, 16ul, true);
	}

	internal static unsafe Native.dyg* CastToDygFromDyf(Native.NativeBlock24Part04* self)
	{
		return (Native.dyg*)self;
	}

	internal static unsafe Native.glv* CastToGlvFromDyfAlt(Native.NativeBlock24Part04* self)
	{
		return (Native.glv*)self;
	}

	/// <summary>
	/// Same 16-byte release as DeallocateDydBuffer, for the glx allocator type.
	/// </summary>
	internal static unsafe void DeallocateDydBufferAlt(Native.glx* self, Native.dyd* @_Ptr, ulong _Count)
	{
		adbm((void*)@_Ptr, _Count, 16ul);
	}

	internal static unsafe Native.dyg* CastToDygFromEcp(Native.ecp* self)
	{
		return (Native.dyg*)self;
	}

	internal static unsafe Native.glv* CastToGlvFromEcpAlt(Native.ecp* self)
	{
		return (Native.glv*)self;
	}

	internal static unsafe ulong GetDydMaxCountSecond(Native.glx* @_Al)
	{
		return 1152921504606846975ul;
	}

	/// <summary>
	/// Same 16-byte request as AllocateDydBuffer, for the glx allocator type.
	/// </summary>
	internal static unsafe Native.dyd* AllocateDydBufferAlt(Native.glx* self, ulong _Count)
	{
		return (Native.dyd*)adbl(_Count, 16ul, true);
	}

	internal static unsafe ulong GetDydMaxCountThird(Native.glx* self)
	{
		return 1152921504606846975ul;
	}

	internal static unsafe Native.dyd* PassThroughDydValue(Native.dyd* _Val)
	{
		return _Val;
	}

	internal static unsafe Native.dyd* PassThroughDydPointer(Native.dyd* @_Ptr)
	{
		return @_Ptr;
	}

	internal static unsafe Native.dyd* PassThroughDydArg(Native.dyd* @_Arg)
	{
		return @_Arg;
	}

	internal static unsafe void NoOpDydRange(Native.dyd* _First, Native.dyd* _Last, Native.glv* @_Al)
	{
	}

	/// <summary>
	/// Forwards the range and target to atff, with self reinterpreted as the glv allocator type it
	/// expects.
	/// </summary>
	internal static unsafe Native.dyd* FindDydPointInRange(Native.dye* self, Native.dyd* _First, Native.dyd* _Last, Native.dyd* @_Ptr)
	{
		return atff(_First, _Last, @_Ptr, (Native.glv*)self);
	}
}
