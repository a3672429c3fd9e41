/*
 * Provides thin native-interop helpers that treat native objects and containers as raw memory. The
 * destroy routines run a per-type teardown function and then free a block of a fixed size when bit
 * 0 of their flags is set. Register…ExitHandler and Init…Module routines come in pairs, and every
 * Init…Module writes the same static htv flag after calling ndn. Iterator, allocator and vector
 * helpers read and write single 8-byte pointer slots through *(long*) casts, so copying, comparing
 * or stepping an iterator is plain pointer arithmetic. Memory is requested through mwx(count,
 * elementSize, true) and returned through mwy(pointer, count, elementSize), and each pair shown
 * uses the same element size: 72, 48, 32, 24 or 8 bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Runs sso on the object first and frees its memory only when bit 0 of flags is set. Flags 1
    /// tears down and frees the 904-byte block, while flags 0 only tears down, leaving the storage
    /// to whoever owns it. The same pointer is returned either way, so after a freeing call the
    /// result must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyEndInformation(H_EndInformation* self, uint flags)
    {
        sso(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 904UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// Passes the address of okh to _atexit_m so that it runs at exit. Each Register…ExitHandler
    /// below does the same for its own function.
    /// </summary>
    internal static unsafe void RegisterOkhExitHandler()
    {
        _atexit_m((delegate*<void>)(&okh));
    }

    /// <summary>
    /// Calls ndn before setting the shared static htv to true, so if ndn throws, the flag keeps its
    /// old value. Every Init…Module in this class writes this same htv flag.
    /// </summary>
    internal static unsafe void InitOkiModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Registers oma with _atexit_m, in the same way as RegisterOkhExitHandler.
    /// </summary>
    internal static unsafe void RegisterOmaExitHandler()
    {
        _atexit_m((delegate*<void>)(&oma));
    }

    /// <summary>
    /// Same ndn-then-flag order as InitOkiModule; it sets the same htv, not a flag of its own.
    /// </summary>
    internal static unsafe void InitOmbModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Overwrites the first 8 bytes of the wrapper with the native path pointer. Any pointer
    /// already stored there is replaced without being passed anywhere first.
    /// </summary>
    internal static unsafe void SetGraphicsPathNative(global::Gdiplus.GraphicsPath* self, global::Gdiplus.GpPath* nativePath)
    {
        *(long*)self = (long)nativePath;
    }

    /// <summary>
    /// Calls omo and then omp in that order and reports true whatever they did. If omo throws, omp
    /// never runs. U1 marshalling returns the bool to native callers as a single byte.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool FinishOmqStartup()
    {
        omo();
        omp();
        return true;
    }

    /// <summary>
    /// The object stores a pointer to its character data, and the header sits directly in front of
    /// it. Subtracting 24 bytes gives the header, so a stored pointer of 0x1018 yields a header at
    /// 0x1000. Nothing checks that the pointer is non-zero.
    /// </summary>
    internal static unsafe global::ATL.CStringData* GetCStringDataHeader(global::ATL.cim* self)
    {
        return (global::ATL.CStringData*)(*(long*)self - 24L);
    }

    /// <summary>
    /// Takes no inputs, so every call passes the same fixed negative code to nai.
    /// </summary>
    internal static void ThrowHresultOnf()
    {
        nai(-2147024882);
    }

    /// <summary>
    /// onh receives sizes in bytes, so both character counts are doubled for the 2-byte char. For
    /// example, nDestLen 10 and nChars 4 give a destination size of 20 bytes and a copy size of 8
    /// bytes. A negative nChars turns into a very large ulong before the doubling.
    /// </summary>
    internal static unsafe void CopyCharsToBuffer(char* pchDest, ulong nDestLen, char* pchSrc, int nChars)
    {
        onh((void*)pchDest, nDestLen * 2UL, (void*)pchSrc, (ulong)nChars * 2UL);
    }

    /// <summary>
    /// Registers ooy with _atexit_m.
    /// </summary>
    internal static unsafe void RegisterOoyExitHandler()
    {
        _atexit_m((delegate*<void>)(&ooy));
    }

    /// <summary>
    /// Sets htv after ndn returns; see InitOkiModule.
    /// </summary>
    internal static unsafe void InitOozModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Reads the stored pointer and then zeroes the slot, so afterwards self no longer refers to
    /// the buffer and only the returned value does. A later FreeHandlePointer on the same self
    /// passes zero to sjb.
    /// </summary>
    internal static unsafe sbyte* ReleaseAndGetPointer(global::msclr.interop.details.ckp* self)
    {
        sbyte* result;
        result = (sbyte*)*(long*)self;
        *(long*)self = 0L;
        return result;
    }

    /// <summary>
    /// Reads the stored pointer without clearing it, unlike ReleaseAndGetPointer, so the slot still
    /// holds the pointer afterwards.
    /// </summary>
    internal static unsafe sbyte* GetPointerValue(global::msclr.interop.details.ckp* self)
    {
        return (sbyte*)*(long*)self;
    }

    /// <summary>
    /// Hands the stored pointer to sjb but leaves the slot unchanged, so self still holds the same
    /// address after the call.
    /// </summary>
    internal static unsafe void FreeHandlePointer(global::msclr.interop.details.ckp* self)
    {
        sjb((sbyte*)*(long*)self);
    }

    /// <summary>
    /// Stores suu's result for _size in the first 8 bytes of self, replacing whatever was there,
    /// and returns self so the call can be chained.
    /// </summary>
    internal static unsafe global::msclr.interop.details.ckp* AllocateHandlePointer(global::msclr.interop.details.ckp* self, ulong _size)
    {
        *(long*)self = (long)suu(_size);
        return self;
    }

    internal static unsafe void RegisterOrcExitHandler()
    {
        _atexit_m((delegate*<void>)(&orc));
    }

    internal static unsafe void InitOrdModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Calls sww on the same list until it returns null and wraps each non-null item in a new
    /// Material. An empty list, where the first call already returns null, gives an empty result.
    /// Items come out in the order sww yields them.
    /// </summary>
    internal static unsafe global::System.Collections.Generic.List<global::Kernel.dotnet.wrapper.Material> ConvertMaterialList(H_MaterialList* list)
    {
        H_MaterialItem* item;
        global::System.Collections.Generic.List<global::Kernel.dotnet.wrapper.Material> result = new global::System.Collections.Generic.List<global::Kernel.dotnet.wrapper.Material>();
        item = sww(list);
        if (item != null)
        {
            do
            {
                result.Add(new global::Kernel.dotnet.wrapper.Material(item));
                item = sww(list);
            } while (item != null);
        }
        return result;
    }

    /// <summary>
    /// Same teardown-then-optional-free shape as DestroyEndInformation, with swq doing the
    /// teardown. The size passed to delete is also 904 bytes.
    /// </summary>
    internal static unsafe void* DestroyEpdCollection(H_EPD_Collection* self, uint flags)
    {
        swq(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 904UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// Two iterators differ exactly when their stored node pointers differ. Nothing checks that
    /// both come from the same container.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNotEqual(global::std.ctt* self, global::std.ctt* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    /// <summary>
    /// The step is done by otc, which receives the same 8 bytes viewed as NativeLayout23_8B. The
    /// iterator changes in place and is returned for chaining.
    /// </summary>
    internal static unsafe global::std.ctt* IncrementIteratorOsr(global::std.ctt* self)
    {
        otc((global::std.NativeLayout23_8B*)self);
        return self;
    }

    /// <summary>
    /// Returns the address 32 bytes past the node the iterator holds. A node at 0x2000 yields
    /// 0x2020.
    /// </summary>
    internal static unsafe global::std.ctw* GetIteratorNodeOffset(global::std.ctt* self)
    {
        return (global::std.ctw*)(*(long*)self + 32L);
    }

    /// <summary>
    /// Copies the container's first 8 bytes into target, so the new iterator holds the same pointer
    /// that GetContainerHeadPointer reads.
    /// </summary>
    internal static unsafe global::std.cty* CopyContainerIterator(global::std.ctu* self, global::std.cty* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Compares raw node pointers, like IsIteratorNotEqual, but for the ctz iterator type.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNotEqualZ(global::std.ctz* self, global::std.ctz* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    /// <summary>
    /// Steps through oto, with the 8 bytes viewed as NativeLayout24_8B.
    /// </summary>
    internal static unsafe global::std.ctz* IncrementIteratorZ(global::std.ctz* self)
    {
        oto((global::std.NativeLayout24_8B*)self);
        return self;
    }

    /// <summary>
    /// Same 32-byte offset as GetIteratorNodeOffset, typed as ctv.
    /// </summary>
    internal static unsafe global::std.ctv* GetIteratorNodeOffsetZ(global::std.ctz* self)
    {
        return (global::std.ctv*)(*(long*)self + 32L);
    }

    /// <summary>
    /// Copies the first slot of cua into the target iterator, as CopyContainerIterator does for
    /// ctu.
    /// </summary>
    internal static unsafe global::std.cub* CopyContainerIteratorA(global::std.cua* self, global::std.cub* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// _Plist is accepted but never stored. The iterator keeps only the node pointer, so it cannot
    /// later tell which list it came from.
    /// </summary>
    internal static unsafe global::std.cty* InitIteratorFromNode(global::std.cty* self, global::std.NativeLayout07_72B* _Pnode, global::std.NativeLayout39_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Equality is plain pointer equality. Two iterators built from the same node compare equal
    /// whatever list was given at construction.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorEqual(global::std.ctt* self, global::std.ctt* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Returns the allocator argument and ignores both self and the _Nil tag.
    /// </summary>
    internal static unsafe global::std.cuf* PassThroughAllocator(global::std.cuf* self, global::std.cuf* allocator, global::std._Nil unused)
    {
        return allocator;
    }

    /// <summary>
    /// Views the container as the node-pointer slot at its start; no memory is read or changed.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B** CastToNodePointerPtr(global::std.cug* self)
    {
        return (global::std.NativeLayout07_72B**)self;
    }

    internal static unsafe global::std.NativeLayout39_16B* CastToListHead(global::std.cug* self)
    {
        return (global::std.NativeLayout39_16B*)self;
    }

    internal static unsafe global::std.cuf* CastToListBase(global::std.cug* self)
    {
        return (global::std.cuf*)self;
    }

    /// <summary>
    /// Frees the node stored in the container's first slot, passing count 1 and element size 72,
    /// the size that AllocateNodeArray requests. The slot itself is not cleared.
    /// </summary>
    internal static unsafe void FreeListStorage(global::std.cug* self)
    {
        mwy((void*)*(long*)self, 1UL, 72UL);
    }

    /// <summary>
    /// Reads the pointer stored at the start of the container and returns it as a pointer to a
    /// node-pointer slot. GetContainerHeadNext and GetContainerHeadPrev use the slots 8 and 16
    /// bytes further on.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B** GetContainerHeadPointer(global::std.ctu* self)
    {
        return (global::std.NativeLayout07_72B**)*(long*)self;
    }

    /// <summary>
    /// Stores only _Pnode; the _Plist argument is not kept.
    /// </summary>
    internal static unsafe global::std.cub* InitIteratorFromMapNode(global::std.cub* self, global::std.NativeLayout08_80B* _Pnode, global::std.NativeLayout40_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorEqualZ(global::std.ctz* self, global::std.ctz* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Reinterprets the cuk object as a pointer to its first 80-byte-node slot; nothing is read.
    /// </summary>
    internal static unsafe global::std.NativeLayout08_80B** CastToMapNodePtr(global::std.cuk* self)
    {
        return (global::std.NativeLayout08_80B**)self;
    }

    internal static unsafe global::std.NativeLayout40_16B* CastToMapHead(global::std.cuk* self)
    {
        return (global::std.NativeLayout40_16B*)self;
    }

    /// <summary>
    /// Dereferences the first slot of cua and returns the node pointer it holds, like
    /// GetContainerHeadPointer for 80-byte nodes.
    /// </summary>
    internal static unsafe global::std.NativeLayout08_80B** GetMapHeadPointer(global::std.cua* self)
    {
        return (global::std.NativeLayout08_80B**)*(long*)self;
    }

    internal static unsafe global::std.cum* CastToTreeBase(global::std.cul* self)
    {
        return (global::std.cum*)self;
    }

    internal static unsafe global::std.cum* CastToTreeBaseAlt(global::std.cul* self)
    {
        return (global::std.cum*)self;
    }

    internal static unsafe global::std.NativeLayout39_16B* CastToTreeHeadNode(global::std.cum* self)
    {
        return (global::std.NativeLayout39_16B*)self;
    }

    internal static unsafe global::std.cuf* CastToTreeBaseFromHead(global::std.cum* self)
    {
        return (global::std.cuf*)self;
    }

    /// <summary>
    /// Same as InitIteratorFromNode but typed as ctt, and _Plist is again ignored.
    /// </summary>
    internal static unsafe global::std.ctt* InitIteratorFromTreeNode(global::std.ctt* self, global::std.NativeLayout07_72B* _Pnode, global::std.NativeLayout39_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Copies nothing from _Al and returns self, so allocator assignment here has no effect on
    /// memory.
    /// </summary>
    internal static unsafe global::std.cuo* AssignAllocator(global::std.cuo* self, global::std.cuo* _Al)
    {
        return self;
    }

    internal static unsafe global::std.NativeLayout07_72B** CastToNodePointerPtrAlt(global::std.cug* self)
    {
        return (global::std.NativeLayout07_72B**)self;
    }

    /// <summary>
    /// Frees one 72-byte node. The self argument is not used.
    /// </summary>
    internal static unsafe void FreeNodeStorage(global::std.cug* self, global::std.NativeLayout07_72B* _Pnode)
    {
        mwy((void*)_Pnode, 1UL, 72UL);
    }

    /// <summary>
    /// Treats the node's first 8 bytes as a node pointer, so the first field of a 72-byte node can
    /// be read as a link to another node.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B** CastNodeToPointerPtr(global::std.NativeLayout07_72B* _Pnode)
    {
        return (global::std.NativeLayout07_72B**)_Pnode;
    }

    internal static unsafe global::std.cuq* CastToSetHead(global::std.cup* self)
    {
        return (global::std.cuq*)self;
    }

    internal static unsafe global::std.NativeLayout40_16B* CastToSetBase(global::std.cuq* self)
    {
        return (global::std.NativeLayout40_16B*)self;
    }

    internal static unsafe global::std.ctz* InitIteratorFromSetNode(global::std.ctz* self, global::std.NativeLayout08_80B* _Pnode, global::std.NativeLayout40_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe global::std.NativeLayout08_80B** CastToMapNodePtrAlt(global::std.cuk* self)
    {
        return (global::std.NativeLayout08_80B**)self;
    }

    internal static unsafe global::std.NativeLayout08_80B** CastMapNodeToPointerPtr(global::std.NativeLayout08_80B* _Pnode)
    {
        return (global::std.NativeLayout08_80B**)_Pnode;
    }

    internal static unsafe global::std.NativeLayout23_8B* InitListIteratorFromNode(global::std.NativeLayout23_8B* self, global::std.NativeLayout07_72B* _Pnode, global::std.NativeLayout39_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe global::std.NativeLayout07_72B** CastNodeToPointerPtrAlt(global::std.NativeLayout07_72B* _Pnode)
    {
        return (global::std.NativeLayout07_72B**)_Pnode;
    }

    /// <summary>
    /// Releases _Count elements of 72 bytes each. The count must match the one given to
    /// AllocateNodeArray for the same block.
    /// </summary>
    internal static unsafe void DeallocateNodeArray(global::std.cuf* self, global::std.NativeLayout07_72B* _Ptr, ulong _Count)
    {
        mwy((void*)_Ptr, _Count, 72UL);
    }

    /// <summary>
    /// Move assignment between allocators transfers nothing and returns self unchanged.
    /// </summary>
    [SpecialName]
    internal static unsafe global::std.cuo* MoveAssignAllocator(global::std.cuo* self, global::std.cuo* other)
    {
        return self;
    }

    internal static unsafe global::std.NativeLayout39_16B* CastToListNodeBase(global::std.cug* self)
    {
        return (global::std.NativeLayout39_16B*)self;
    }

    internal static unsafe global::std.cuf* CastToListHeadAlt(global::std.cug* self)
    {
        return (global::std.cuf*)self;
    }

    internal static unsafe global::std.NativeLayout24_8B* InitMapIteratorFromNode(global::std.NativeLayout24_8B* self, global::std.NativeLayout08_80B* _Pnode, global::std.NativeLayout40_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe global::std.NativeLayout08_80B** CastMapNodeToPointerPtrAlt(global::std.NativeLayout08_80B* _Pnode)
    {
        return (global::std.NativeLayout08_80B**)_Pnode;
    }

    internal static unsafe global::std.NativeLayout40_16B* CastToMapHeadAlt(global::std.cuk* self)
    {
        return (global::std.NativeLayout40_16B*)self;
    }

    /// <summary>
    /// Reads the node pointer stored in the 8-byte iterator; it performs no null check.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B* GetListNodeValue(global::std.NativeLayout23_8B* self)
    {
        return (global::std.NativeLayout07_72B*)*(long*)self;
    }

    internal static unsafe global::std.NativeLayout39_16B* CastToTreeHeadNodeAlt(global::std.cum* self)
    {
        return (global::std.NativeLayout39_16B*)self;
    }

    internal static unsafe global::std.cuf* CastToTreeBaseFromHeadAlt(global::std.cum* self)
    {
        return (global::std.cuf*)self;
    }

    /// <summary>
    /// Same release as DeallocateNodeArray, reached through the cuo allocator type.
    /// </summary>
    internal static unsafe void DeallocateNodeArrayAlt(global::std.cuo* self, global::std.NativeLayout07_72B* _Ptr, ulong _Count)
    {
        mwy((void*)_Ptr, _Count, 72UL);
    }

    /// <summary>
    /// Head pointer plus 8 bytes: the second pointer slot of the head node.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B** GetContainerHeadNext(global::std.ctu* self)
    {
        return (global::std.NativeLayout07_72B**)(*(long*)self + 8L);
    }

    /// <summary>
    /// Head pointer plus 16 bytes: the third pointer slot of the head node.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B** GetContainerHeadPrev(global::std.ctu* self)
    {
        return (global::std.NativeLayout07_72B**)(*(long*)self + 16L);
    }

    internal static unsafe global::std.cuq* CastToSetHeadAlt(global::std.cup* self)
    {
        return (global::std.cuq*)self;
    }

    internal static unsafe global::std.NativeLayout40_16B* CastToSetBaseAlt(global::std.cuq* self)
    {
        return (global::std.NativeLayout40_16B*)self;
    }

    /// <summary>
    /// Returns self and ignores _Right.
    /// </summary>
    internal static unsafe global::std.cuf* ReturnAllocatorRef(global::std.cuf* self, global::std.cuo* _Right)
    {
        return self;
    }

    internal static unsafe global::std.NativeLayout07_72B** ReturnNodePointerPtr(global::std.NativeLayout07_72B** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Deliberately empty, so releasing a node-pointer slot through this allocator does nothing.
    /// </summary>
    internal static unsafe void NoOpDeallocateNode(global::std.cuf* self, global::std.NativeLayout07_72B** _Ptr)
    {
    }

    internal static unsafe global::std.ctw* ReturnIteratorValue(global::std.ctw* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns the bmf argument and ignores the container.
    /// </summary>
    internal static unsafe global::std.bmf* ReturnBitmapRef(global::std.ctu* self, global::std.bmf* allocator)
    {
        return allocator;
    }

    internal static unsafe global::std.bmf* CastListToBitmapRef(global::std.cug* self)
    {
        return (global::std.bmf*)self;
    }

    internal static unsafe global::std.bmf* CastTreeToBitmapRef(global::std.cul* self)
    {
        return (global::std.bmf*)self;
    }

    internal static unsafe global::std.cuf* ReturnAllocatorArg(global::std.cuf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe global::std.cuo* ReturnAllocatorArgAlt(global::std.cuo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoOpDeallocateNodeAlt(global::std.cuo* _Al, global::std.NativeLayout07_72B** _Ptr)
    {
    }

    /// <summary>
    /// Stores owf's result for this container into its own first slot. Callers must do this before
    /// any of the head-slot readers above are used.
    /// </summary>
    internal static unsafe void InitListHeadNode(global::std.cug* self)
    {
        *(long*)self = (long)owf(self);
    }

    /// <summary>
    /// Asks mwx for _Count elements of 72 bytes, with true as the third argument. Memory from here
    /// goes back through DeallocateNodeArray or the Free…NodeStorage helpers with the same 72-byte
    /// size.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B* AllocateNodeArray(global::std.cuf* self, ulong _Count)
    {
        return (global::std.NativeLayout07_72B*)mwx(_Count, 72UL, true);
    }

    /// <summary>
    /// Same request as AllocateNodeArray, reached through the cuo allocator.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B* AllocateNodeArrayAlt(global::std.cuo* self, ulong _Count)
    {
        return (global::std.NativeLayout07_72B*)mwx(_Count, 72UL, true);
    }

    internal static unsafe void NoOpDeallocateNodeAlt2(global::std.cuo* self, global::std.NativeLayout07_72B** _Ptr)
    {
    }

    /// <summary>
    /// A null _Ptr skips the write entirely; otherwise the 8-byte pointer at source is copied into
    /// *_Ptr.
    /// </summary>
    internal static unsafe void CopyNodePointerIfNotNull(global::std.cuf* self, global::std.NativeLayout07_72B** _Ptr, global::std.NativeLayout07_72B** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe global::std.bmf* ReturnBitmapArg(global::std.bmf* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forwards to owv with self reinterpreted as cug. The copy tag and the trailing argument only
    /// select this overload and are not used.
    /// </summary>
    internal static unsafe global::std.NativeLayout07_72B* CopyInsertContainerValue(global::std.ctu* self, global::std.ctw* _Val, global::std.ctu._Copy_tag copyTag, global::std.bp unused)
    {
        return owv((global::std.cug*)self, _Val);
    }

    internal static unsafe global::std.NativeLayout07_72B** ReturnNodePointerArg(global::std.NativeLayout07_72B** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same null-guarded pointer copy as CopyNodePointerIfNotNull, for the cuo allocator.
    /// </summary>
    internal static unsafe void CopyNodePointerIfNotNullAlt(global::std.cuo* _Al, global::std.NativeLayout07_72B** _Ptr, global::std.NativeLayout07_72B** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe global::std.cuf* ReturnAllocatorLeft(global::std.cuf* self, global::std.cuf* _Right)
    {
        return self;
    }

    /// <summary>
    /// Same null-guarded pointer copy; only the type of the first parameter differs.
    /// </summary>
    internal static unsafe void CopyNodePointerIfNotNullB(global::std.cuo* self, global::std.NativeLayout07_72B** _Ptr, global::std.NativeLayout07_72B** source)
    {
        if (_Ptr != null)
        {
            *(long*)_Ptr = *(long*)source;
        }
    }

    internal static unsafe global::std.cuf* ReturnAllocatorArgB(global::std.cuf* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Frees one 72-byte node, just like FreeNodeStorage.
    /// </summary>
    internal static unsafe void FreeListNodeStorage(global::std.cug* self, global::std.NativeLayout07_72B* _Pnode)
    {
        mwy((void*)_Pnode, 1UL, 72UL);
    }

    internal static unsafe global::std.ctw* ReturnValueArg(global::std.ctw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Constructs the value in place through osn only when _Ptr is non-null; a null _Ptr skips
    /// construction and counts as success. The flag is set only after osn returns, so if osn
    /// throws, the finally block passes the address to delete and the exception still propagates to
    /// the caller.
    /// </summary>
    internal static unsafe void ConstructValueOrRollback(global::std.cuf* self, global::std.ctw* _Ptr, global::std.ctw* value)
    {
        global::std.ctw* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                osn(_Ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Same guarded construction and rollback as ConstructValueOrRollback; the allocator argument
    /// is not used.
    /// </summary>
    internal static unsafe void ConstructValueOrRollbackAlt(global::std.cuo* _Al, global::std.ctw* _Ptr, global::std.ctw* value)
    {
        global::std.ctw* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                osn(_Ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Identical guarded construction; only the type of the first parameter differs.
    /// </summary>
    internal static unsafe void ConstructValueOrRollbackB(global::std.cuo* self, global::std.ctw* _Ptr, global::std.ctw* value)
    {
        global::std.ctw* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                osn(_Ptr, value);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Registers oyv with _atexit_m.
    /// </summary>
    internal static unsafe void RegisterOyvExitHandler()
    {
        _atexit_m((delegate*<void>)(&oyv));
    }

    /// <summary>
    /// Writes the shared htv after ndn returns.
    /// </summary>
    internal static unsafe void InitOywModule()
    {
        ndn();
        htv = true;
    }

    internal static unsafe void RegisterPakExitHandler()
    {
        _atexit_m((delegate*<void>)(&pak));
    }

    internal static unsafe void InitPalModule()
    {
        ndn();
        htv = true;
    }

    internal static unsafe void RegisterPbzExitHandler()
    {
        _atexit_m((delegate*<void>)(&pbz));
    }

    internal static unsafe void InitPcaModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Tears down through syh, then frees 384 bytes only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyRodPart(H_RodPart* self, uint flags)
    {
        syh(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 384UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// syi teardown, with a 312-byte free when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyRod(H_Rod* self, uint flags)
    {
        syi(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 312UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// syj teardown, with a 528-byte free when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyLengthArticleSet(H_LengthArticleSet* self, uint flags)
    {
        syj(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 528UL);
        }
        return (void*)self;
    }

    internal static unsafe void RegisterPdvExitHandler()
    {
        _atexit_m((delegate*<void>)(&pdv));
    }

    internal static unsafe void InitPdwModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// szb teardown, with a 368-byte free when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyLengthArticleZone(H_LengthArticleZone* self, uint flags)
    {
        szb(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 368UL);
        }
        return (void*)self;
    }

    internal static unsafe void RegisterPfqExitHandler()
    {
        _atexit_m((delegate*<void>)(&pfq));
    }

    internal static unsafe void InitPfrModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Returns taf's result unchanged. GetOptimizationData uses the same taf call for its fallback.
    /// </summary>
    internal static unsafe HP_UserConfiguration* GetUserConfiguration()
    {
        return taf();
    }

    /// <summary>
    /// Compares the two stored pointers of dla iterators.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorNotEqualDla(global::std.dla* self, global::std.dla* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    /// <summary>
    /// Returns the address 28 bytes past the held node, typed as int*. A node at 0x4000 yields
    /// 0x401C.
    /// </summary>
    internal static unsafe int* GetIteratorOffset28(global::std.dla* self)
    {
        return (int*)(*(long*)self + 28L);
    }

    /// <summary>
    /// Delegates to CopyListIteratorValue, so the result is a plain copy of the first 8 bytes of
    /// self.
    /// </summary>
    internal static unsafe global::std.dla* CopyListIteratorForward(global::std.dlc* self, global::std.dla* target)
    {
        CopyListIteratorValue(self, target);
        return target;
    }

    /// <summary>
    /// Fills target through pgh instead of a direct copy; the method returns target whatever pgh
    /// does with it.
    /// </summary>
    internal static unsafe global::std.dla* CopyListIteratorBackward(global::std.dlc* self, global::std.dla* target)
    {
        pgh(self, target);
        return target;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsIteratorEqualDla(global::std.dla* self, global::std.dla* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Advances in place through pgi, with the iterator viewed as NativeLayout10_8B.
    /// </summary>
    internal static unsafe global::std.dla* IncrementListIterator(global::std.dla* self)
    {
        pgi((global::std.NativeLayout10_8B*)self);
        return self;
    }

    internal static unsafe global::std.dla* CopyListIteratorValue(global::std.dlc* self, global::std.dla* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Stores only the node pointer; _Plist is dropped.
    /// </summary>
    internal static unsafe global::std.dla* InitListIteratorFromNode(global::std.dla* self, global::std.dle* _Pnode, global::std.NativeLayout26_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe global::std.dle** CastToListNodePtrPtr(global::std.dli* self)
    {
        return (global::std.dle**)self;
    }

    internal static unsafe global::std.NativeLayout26_16B* CastToListHeadDld(global::std.dli* self)
    {
        return (global::std.NativeLayout26_16B*)self;
    }

    /// <summary>
    /// Dereferences the first slot of dlc to get its head node pointer.
    /// </summary>
    internal static unsafe global::std.dle** GetListHeadPointer(global::std.dlc* self)
    {
        return (global::std.dle**)*(long*)self;
    }

    internal static unsafe global::std.NativeLayout10_8B* InitListIteratorFromNodeAlt(global::std.NativeLayout10_8B* self, global::std.dle* _Pnode, global::std.NativeLayout26_16B* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe global::std.dlk* CastToListBaseDlk(global::std.dlj* self)
    {
        return (global::std.dlk*)self;
    }

    internal static unsafe global::std.NativeLayout26_16B* CastToListHeadDldAlt(global::std.dlk* self)
    {
        return (global::std.NativeLayout26_16B*)self;
    }

    internal static unsafe global::std.dle** CastNodeToNodePtrPtr(global::std.dle* _Pnode)
    {
        return (global::std.dle**)_Pnode;
    }

    internal static unsafe global::std.dle** CastNodeToNodePtrPtrAlt(global::std.dle* _Pnode)
    {
        return (global::std.dle**)_Pnode;
    }

    internal static unsafe void RegisterPijExitHandler()
    {
        _atexit_m((delegate*<void>)(&pij));
    }

    internal static unsafe void InitPikModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Prefers the job-specific data: GetJobOptiData is called once to test for null and again to
    /// return its value. When it yields null, the result comes from tdf(tde(taf())), built from the
    /// same object that GetUserConfiguration returns.
    /// </summary>
    internal static unsafe H_OptimizationData* GetOptimizationData()
    {
        if (GetJobOptiData() != null)
        {
            return GetJobOptiData();
        }
        else
        {
            return tdf(tde(taf()));
        }
    }

    /// <summary>
    /// Machine iterators compare their raw 8-byte slot addresses.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsMachineIteratorNotEqual(global::std.NativeLayout97_8B* self, global::std.NativeLayout97_8B* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    /// <summary>
    /// The iterator holds a pointer into an array of H_Machine*, and that pointer is returned as
    /// is.
    /// </summary>
    internal static unsafe H_Machine** GetMachinePointerPtr(global::std.NativeLayout126_8B* self)
    {
        return (H_Machine**)*(long*)self;
    }

    /// <summary>
    /// Copies the first slot of the dno object into target.
    /// </summary>
    internal static unsafe global::std.NativeLayout126_8B* CopyMachineIterator(global::std.dno* self, global::std.NativeLayout126_8B* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Same pattern with 1752 bytes; DestroyMachine below uses 808, DestroyVelranexVersion 704 and
    /// DestroyCalculationSelection 2536.
    /// </summary>
    internal static unsafe void* DestroyNeed(H_Need* self, uint flags)
    {
        // Runs tdh before the optional free, so the teardown still sees valid memory.
        tdh(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 1752UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// Tears down through tdg, then frees only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyMachine(H_Machine* self, uint flags)
    {
        tdg(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 808UL);
        }
        return (void*)self;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsMachineIteratorEqual(global::std.NativeLayout97_8B* self, global::std.NativeLayout97_8B* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Returns the slot address held by the iterator, the same value that GetMachinePointerPtr
    /// reads.
    /// </summary>
    internal static unsafe H_Machine** GetMachineIteratorPointer(global::std.NativeLayout97_8B* self)
    {
        return (H_Machine**)*(long*)self;
    }

    /// <summary>
    /// Steps by 8 bytes, one H_Machine* slot, so 0x3000 becomes 0x3008. There is no end check.
    /// </summary>
    internal static unsafe global::std.NativeLayout126_8B* IncrementMachineIterator(global::std.NativeLayout126_8B* self)
    {
        *(long*)self = *(long*)self + 8L;
        return self;
    }

    /// <summary>
    /// Stores only _Parg; the vector argument is not kept.
    /// </summary>
    internal static unsafe global::std.NativeLayout126_8B* InitMachineIterator(global::std.NativeLayout126_8B* self, H_Machine** _Parg, global::std._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe H_Machine*** CastToMachinePtrPtrPtr(global::std.NativeLayout58_24B* self)
    {
        return (H_Machine***)self;
    }

    internal static unsafe global::std.dnq* CastToMachineListBase(global::std.NativeLayout58_24B* self)
    {
        return (global::std.dnq*)self;
    }

    internal static unsafe global::std.dnq* CastToMachineListBaseAlt(global::std.dnr* self)
    {
        return (global::std.dnq*)self;
    }

    /// <summary>
    /// Intentionally empty: assigning one machine iterator to another copies nothing.
    /// </summary>
    internal static unsafe void NoOpMachineAssign(global::std.NativeLayout97_8B* self, global::std.NativeLayout97_8B* other)
    {
    }

    /// <summary>
    /// Same 8-byte step as IncrementMachineIterator, for the other iterator layout.
    /// </summary>
    internal static unsafe global::std.NativeLayout97_8B* IncrementMachineIteratorAlt(global::std.NativeLayout97_8B* self)
    {
        *(long*)self = *(long*)self + 8L;
        return self;
    }

    internal static unsafe global::std.NativeLayout97_8B* InitMachineIteratorAlt(global::std.NativeLayout97_8B* self, H_Machine** _Parg, global::std._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe void RegisterPkzExitHandler()
    {
        _atexit_m((delegate*<void>)(&pkz));
    }

    internal static unsafe void InitPlaModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Tears down through tdy, then frees only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyVelranexVersion(H_VelranexVersion* self, uint flags)
    {
        tdy(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 704UL);
        }
        return (void*)self;
    }

    internal static unsafe void RegisterPmpExitHandler()
    {
        _atexit_m((delegate*<void>)(&pmp));
    }

    internal static unsafe void InitPmqModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Returns tex's result with no caching or null check.
    /// </summary>
    internal static unsafe HP_VelranexConfiguration* GetVelranexConfiguration()
    {
        return tex();
    }

    internal static unsafe void RegisterPomExitHandler()
    {
        _atexit_m((delegate*<void>)(&pom));
    }

    /// <summary>
    /// Writes the shared htv after ndn returns.
    /// </summary>
    internal static unsafe void InitPonModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Passes _Newsize to pot together with a zero third argument.
    /// </summary>
    internal static unsafe void ResizeStringBuffer(global::std.cr* self, ulong _Newsize)
    {
        pot(self, _Newsize, 0);
    }

    internal static unsafe global::std.cr* ReturnStringArg(global::std.cr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Delegates to Math.Abs, so a NaN input returns NaN.
    /// </summary>
    internal static double AbsoluteValue(double _Xx)
    {
        return global::System.Math.Abs(_Xx);
    }

    internal static unsafe void RegisterPqmExitHandler()
    {
        _atexit_m((delegate*<void>)(&pqm));
    }

    internal static unsafe void InitPqnModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Reinterprets the start of PtDate as a short*; callers index from its first field.
    /// </summary>
    internal static unsafe short* GetPtDateShortPointer(PtDate* self)
    {
        return (short*)self;
    }

    internal static unsafe void RegisterPsjExitHandler()
    {
        _atexit_m((delegate*<void>)(&psj));
    }

    internal static unsafe void InitPskModule()
    {
        ndn();
        htv = true;
    }

    /// <summary>
    /// Tears down through ths, then frees only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyCalculationSelection(H_CalculationSelection* self, uint flags)
    {
        ths(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 2536UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// Forwards to ptn; the buffer helpers here add no checks of their own.
    /// </summary>
    internal static unsafe void ReleaseVectorBuffer(global::std.dyw* self)
    {
        ptn(self);
    }

    internal static unsafe void ReleaseVectorBufferAlt(global::std.NativeBuffer* self)
    {
        ptt(self);
    }

    /// <summary>
    /// Element address is begin plus _Pos times 32. For example, _Pos 3 with begin 0x5000 gives
    /// 0x5060. _Pos is not checked against the size.
    /// </summary>
    internal static unsafe global::std.cr* GetVectorElementAddress(global::std.dyz* self, ulong _Pos)
    {
        return (global::std.cr*)((long)(_Pos * 32UL) + *(long*)self);
    }

    /// <summary>
    /// Delegates entirely to pui.
    /// </summary>
    internal static unsafe void ShrinkVectorStorage(global::std.dyz* self)
    {
        pui(self);
    }

    /// <summary>
    /// Tears down through tgp, then frees 664 bytes only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyWindLoadResultSerializer(global::WindLoad.H_WindLoadResultSerializer* self, uint flags)
    {
        tgp(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 664UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// tgn teardown, with a 448-byte free when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyPhaseItem(H_PhaseItem* self, uint flags)
    {
        tgn(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 448UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// tgo teardown, with a 640-byte free when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyPieceArticle(H_PieceArticle* self, uint flags)
    {
        tgo(self);
        if ((flags & 1U) != 0U)
        {
            delete((void*)self, 640UL);
        }
        return (void*)self;
    }

    /// <summary>
    /// Frees the 24-byte block held in the first slot with count 1; the slot keeps its old value.
    /// </summary>
    internal static unsafe void FreeVectorBuffer24(global::std.dza* self)
    {
        mwy((void*)*(long*)self, 1UL, 24UL);
    }

    /// <summary>
    /// Same pattern with a 48-byte block, matching FreeZoneNodeStorage.
    /// </summary>
    internal static unsafe void FreeVectorBuffer48(global::std.dzb* self)
    {
        mwy((void*)*(long*)self, 1UL, 48UL);
    }

    internal static unsafe void FreeVectorBuffer48Alt(global::std.dzc* self)
    {
        mwy((void*)*(long*)self, 1UL, 48UL);
    }

    /// <summary>
    /// Returns the allocator argument; self and the tag are ignored.
    /// </summary>
    internal static unsafe global::std.dze* PassThroughCurveAllocator(global::std.dze* self, global::std.dze* allocator, global::std._Nil unused)
    {
        return allocator;
    }

    internal static unsafe global::WindLoad.H_Curve*** CastToCurvePtrPtrPtr(global::std.NativeLayout73_24B* self)
    {
        return (global::WindLoad.H_Curve***)self;
    }

    internal static unsafe global::std.dze* CastToCurveBase(global::std.NativeLayout73_24B* self)
    {
        return (global::std.dze*)self;
    }

    /// <summary>
    /// Copies the buffer's first 8 bytes into the iterator.
    /// </summary>
    internal static unsafe global::std.NativeLayout109_8B* CopyVectorIterator(global::std.NativeBuffer* self, global::std.NativeLayout109_8B* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    internal static unsafe void FreeVectorBuffer24Alt(global::std.dzh* self)
    {
        mwy((void*)*(long*)self, 1UL, 24UL);
    }

    /// <summary>
    /// Forwards to pvl.
    /// </summary>
    internal static unsafe void ClearVectorOfCurves(global::std.dyx* self)
    {
        pvl(self);
    }

    internal static unsafe void ClearVectorOfCurvesAlt(global::std.dyy* self)
    {
        pvm(self);
    }

    internal static unsafe global::std.cr** CastToZoneResultPtrPtr(global::std.NativeLayout79_24B* self)
    {
        return (global::std.cr**)self;
    }

    internal static unsafe global::std.cr** CastToZoneResultPtrPtrAlt(global::std.NativeLayout79_24B* self)
    {
        return (global::std.cr**)self;
    }

    internal static unsafe global::std.dzj* CastToZoneResultBase(global::std.NativeLayout79_24B* self)
    {
        return (global::std.dzj*)self;
    }

    /// <summary>
    /// Empty; the range arguments are ignored.
    /// </summary>
    internal static unsafe void NoOpVectorAssign(global::std.dyz* self, global::std.cr* first, global::std.cr* last)
    {
    }

    internal static unsafe global::std.dzm** CastToZoneNodePtrPtr(global::std.dzc* self)
    {
        return (global::std.dzm**)self;
    }

    /// <summary>
    /// Frees one 48-byte node.
    /// </summary>
    internal static unsafe void FreeZoneNodeStorage(global::std.dzc* self, global::std.dzm* _Pnode)
    {
        mwy((void*)_Pnode, 1UL, 48UL);
    }

    /// <summary>
    /// Releases _Count slots of 8 bytes, one pointer each.
    /// </summary>
    internal static unsafe void FreeZoneResultArray(global::std.dzn* self, global::WindLoad.H_WindLoadZoneResult** _Ptr, ulong _Count)
    {
        mwy((void*)_Ptr, _Count, 8UL);
    }

    internal static unsafe global::WindLoad.H_WindLoadZoneResult*** CastToZoneResultPtrPtrPtr(global::std.NativeLayout74_24B* self)
    {
        return (global::WindLoad.H_WindLoadZoneResult***)self;
    }

    internal static unsafe global::std.dzn* CastToZoneResultBaseAlt(global::std.NativeLayout74_24B* self)
    {
        return (global::std.dzn*)self;
    }

    internal static unsafe void NoOpZoneResultReserve(global::std.NativeLayout74_24B* self)
    {
    }

    internal static unsafe void NoOpZoneResultAssign(global::std.dyw* self, global::WindLoad.H_WindLoadZoneResult** _First, global::WindLoad.H_WindLoadZoneResult** _Last)
    {
    }

    internal static unsafe global::std.dze* CastToCurveBaseAlt(global::std.dzp* self)
    {
        return (global::std.dze*)self;
    }

    /// <summary>
    /// Stores only _Parg; _Pvector is ignored.
    /// </summary>
    internal static unsafe global::std.NativeLayout109_8B* InitCurveIterator(global::std.NativeLayout109_8B* self, global::WindLoad.H_Curve** _Parg, global::std._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe global::std.dzr* ReturnCurveAllocator(global::std.dzr* self, global::std.dzr* _Al)
    {
        return self;
    }

    /// <summary>
    /// The 8-byte element size matches AllocateCurveArray.
    /// </summary>
    internal static unsafe void FreeCurveArray(global::std.dze* self, global::WindLoad.H_Curve** _Ptr, ulong _Count)
    {
        mwy((void*)_Ptr, _Count, 8UL);
    }

    /// <summary>
    /// Requests _Count pointer slots of 8 bytes each from mwx.
    /// </summary>
    internal static unsafe global::WindLoad.H_Curve** AllocateCurveArray(global::std.dze* self, ulong _Count)
    {
        return (global::WindLoad.H_Curve**)mwx(_Count, 8UL, true);
    }

    internal static unsafe global::WindLoad.H_Curve*** CastToCurvePtrPtrPtrAlt(global::std.NativeLayout73_24B* self)
    {
        return (global::WindLoad.H_Curve***)self;
    }

    internal static unsafe global::std.dzs* CastToCurveSetBase(global::std.NativeLayout73_24B* self)
    {
        return (global::std.dzs*)self;
    }

    internal static unsafe global::std.dzs* CastToCurveSetBaseAlt(global::std.NativeLayout73_24B* self)
    {
        return (global::std.dzs*)self;
    }

    internal static unsafe global::std.dze* CastToCurveBaseB(global::std.NativeLayout73_24B* self)
    {
        return (global::std.dze*)self;
    }

    internal static unsafe void NoOpCurveSetReserve(global::std.NativeLayout73_24B* self)
    {
    }

    /// <summary>
    /// Empty, so assigning a range to this vector through here changes nothing.
    /// </summary>
    internal static unsafe void NoOpCurveVectorAssign(global::std.NativeBuffer* self, global::WindLoad.H_Curve** _First, global::WindLoad.H_Curve** _Last)
    {
    }

    /// <summary>
    /// 2305843009213693951 is 2^61 − 1. Multiplied by the 8-byte slot size, it still fits in 64
    /// bits.
    /// </summary>
    internal static unsafe ulong GetCurveVectorMaxSize(global::std.NativeBuffer* self)
    {
        return 2305843009213693951UL;
    }

    internal static unsafe global::std.dzt** CastToCurveNodePtrPtr(global::std.dzh* self)
    {
        return (global::std.dzt**)self;
    }

    internal static unsafe void FreeCurveNodeStorage(global::std.dzh* self, global::std.dzt* _Pnode)
    {
        // Frees one 24-byte curve node.
        mwy((void*)_Pnode, 1UL, 24UL);
    }

    internal static unsafe global::std.dzj* CastToCurveBaseC(global::std.dzu* self)
    {
        return (global::std.dzj*)self;
    }

    /// <summary>
    /// The 32-byte element size matches AllocatePointArray and GetVectorElementAddress.
    /// </summary>
    internal static unsafe void FreePointArray(global::std.dzj* self, global::std.cr* _Ptr, ulong _Count)
    {
        mwy((void*)_Ptr, _Count, 32UL);
    }

    internal static unsafe global::std.dzv* CastToZoneVectorBase(global::std.NativeLayout79_24B* self)
    {
        return (global::std.dzv*)self;
    }

    internal static unsafe global::std.dzv* CastToZoneVectorBaseAlt(global::std.NativeLayout79_24B* self)
    {
        return (global::std.dzv*)self;
    }

    internal static unsafe void NoOpZoneVectorReserve(global::std.NativeLayout79_24B* self)
    {
    }

    /// <summary>
    /// 576460752303423487 is 2^59 − 1. Multiplied by the 32-byte element size, it still fits in 64
    /// bits.
    /// </summary>
    internal static unsafe ulong GetVectorMaxSizeBytes(global::std.dyz* self)
    {
        return 576460752303423487UL;
    }

    internal static unsafe void FreeZoneNodeArray(global::std.dzw* self, global::std.dzm* _Ptr, ulong _Count)
    {
        // Releases _Count 48-byte zone nodes.
        mwy((void*)_Ptr, _Count, 48UL);
    }

    internal static unsafe global::std.dzx* CastToZoneNodeBase(global::std.dzc* self)
    {
        return (global::std.dzx*)self;
    }

    internal static unsafe global::std.dzw* CastToZoneNodeBaseAlt(global::std.dzc* self)
    {
        return (global::std.dzw*)self;
    }

    /// <summary>
    /// Calls pxf with two zero pointer arguments and returns the node it produces.
    /// </summary>
    internal static unsafe global::std.dzm* AllocateZoneNodeHead(global::std.dzc* self)
    {
        return pxf(self, 0L, 0L);
    }

    internal static unsafe global::std.dzm** CastToZoneNodePtrPtrAlt(global::std.dzm* _Pnode)
    {
        return (global::std.dzm**)_Pnode;
    }

    internal static unsafe global::std.dzn* CastToZoneResultBaseB(global::std.dzy* self)
    {
        return (global::std.dzn*)self;
    }

    internal static unsafe global::std.dzz* CastToZoneResultNodeBase(global::std.NativeLayout74_24B* self)
    {
        return (global::std.dzz*)self;
    }

    internal static unsafe void FreeZoneResultArrayAlt(global::std.eaa* self, global::WindLoad.H_WindLoadZoneResult** _Ptr, ulong _Count)
    {
        // Same 8-byte slot release as FreeZoneResultArray.
        mwy((void*)_Ptr, _Count, 8UL);
    }

    internal static unsafe global::std.dzs* CastToCurveSetBaseAlt(global::std.dzp* self)
    {
        return (global::std.dzs*)self;
    }

    internal static unsafe global::std.dzs* CastToCurveSetBaseB(global::std.dzp* self)
    {
        return (global::std.dzs*)self;
    }

    internal static unsafe global::std.dze* CastToCurveBaseD(global::std.dzp* self)
    {
        return (global::std.dze*)self;
    }

    /// <summary>
    /// Same 2^61 − 1 limit as GetCurveVectorMaxSize; the tag is unused.
    /// </summary>
    internal static unsafe ulong GetCurveArrayMaxSize(global::std.dze* self, global::std._Nil unused)
    {
        return 2305843009213693951UL;
    }

    /// <summary>
    /// Requests 8-byte pointer slots, paired with FreeCurvePointerArray.
    /// </summary>
    internal static unsafe global::WindLoad.H_Curve** AllocateCurvePointerArray(global::std.dzr* self, ulong _Count)
    {
        return (global::WindLoad.H_Curve**)mwx(_Count, 8UL, true);
    }

    /// <summary>
    /// Releases the block from AllocateCurvePointerArray; the count must match.
    /// </summary>
    internal static unsafe void FreeCurvePointerArray(global::std.dzr* self, global::WindLoad.H_Curve** _Ptr, ulong _Count)
    {
        mwy((void*)_Ptr, _Count, 8UL);
    }

    /// <summary>
    /// Move assignment transfers nothing and returns self.
    /// </summary>
    [SpecialName]
    internal static unsafe global::std.dzr* MoveAssignCurveAllocator(global::std.dzr* self, global::std.dzr* other)
    {
        return self;
    }

    /// <summary>
    /// Releases _Count 24-byte curve nodes.
    /// </summary>
    internal static unsafe void FreeCurveNodeArray(global::std.eab* self, global::std.dzt* _Ptr, ulong _Count)
    {
        mwy((void*)_Ptr, _Count, 24UL);
    }

    internal static unsafe global::std.eac* CastToCurveNodeBase(global::std.dzh* self)
    {
        return (global::std.eac*)self;
    }

    internal static unsafe global::std.eab* CastToCurveNodeBaseAlt(global::std.dzh* self)
    {
        return (global::std.eab*)self;
    }

    /// <summary>
    /// Calls pxo with two zero arguments, like AllocateZoneNodeHead for 24-byte nodes.
    /// </summary>
    internal static unsafe global::std.dzt* AllocateCurveNodeHead(global::std.dzh* self)
    {
        return pxo(self, 0L, 0L);
    }

    internal static unsafe global::std.dzt** CastToCurveNodePtrPtrAlt(global::std.dzt* _Pnode)
    {
        return (global::std.dzt**)_Pnode;
    }

    internal static unsafe void FreeCurveNodeStorageAlt(global::std.dza* self, global::std.dzt* _Pnode)
    {
        mwy((void*)_Pnode, 1UL, 24UL);
    }

    internal static unsafe global::std.dzv* CastToCurveVectorBase(global::std.dzu* self)
    {
        return (global::std.dzv*)self;
    }

    internal static unsafe global::std.dzv* CastToCurveVectorBaseAlt(global::std.dzu* self)
    {
        return (global::std.dzv*)self;
    }

    /// <summary>
    /// Same 2^59 − 1 limit as GetVectorMaxSizeBytes.
    /// </summary>
    internal static unsafe ulong GetPointArrayMaxSize(global::std.dzj* self, global::std._Nil unused)
    {
        return 576460752303423487UL;
    }

    /// <summary>
    /// Requests _Count elements of 32 bytes each, the element size that FreePointArray releases.
    /// </summary>
    internal static unsafe global::std.cr* AllocatePointArray(global::std.dzj* self, ulong _Count)
    {
        return (global::std.cr*)mwx(_Count, 32UL, true);
    }

    internal static unsafe global::std.dzj* CastToZoneVectorBaseB(global::std.NativeLayout79_24B* self)
    {
        return (global::std.dzj*)self;
    }
}
