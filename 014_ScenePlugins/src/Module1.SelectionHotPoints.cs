unsafe partial class Module1
{
    /// <summary>
    /// Moves the address held in the first eight bytes of a forward by _Off pointer-sized steps,
    /// changes the iterator in place and returns the same pointer so calls can be chained. The
    /// stride is fixed at 8 bytes: a stored address of 0x1000 with _Off of 3 becomes 0x1018. A
    /// negative _Off moves it back by the same stride. No bounds are checked, so the caller must
    /// keep the result inside the array the iterator walks.
    /// </summary>
    unsafe static Native.NativeBlock8Part61* AdvanceBhiIterator(Native.NativeBlock8Part61* a, long _Off) {
        *(long*)a += _Off * 8;
        return a;
    }
    /// <summary>
    /// Same in-place 8-byte stride as AdvanceBhiIterator, applied to the other iterator layout.
    /// BhiMinusBhhDistance and BhhMinusBhhDistance read this same slot, so advancing the left
    /// operand by n raises their result by n.
    /// </summary>
    unsafe static Native.NativeBlock8Part19* AdvanceBhhIterator(Native.NativeBlock8Part19* a, long _Off) {
        *(long*)a += _Off * 8;
        return a;
    }
    /// <summary>
    /// Identity accessor: like the other Return...Pointer methods in this class, it hands back its
    /// argument without dereferencing it, so a null pointer passes straight through.
    /// </summary>
    unsafe static Native.drb* ReturnDrbPointer(Native.drb* _Arg) {
        return _Arg;
    }
    unsafe static Native.drc* ReturnDrcPointer(Native.drc* _Arg) {
        return _Arg;
    }
    unsafe static Native.drd* ReturnDrdPointer(Native.drd* _Arg) {
        return _Arg;
    }
    unsafe static Native.ContainerDdp* ReturnDdpPointer(Native.ContainerDdp* _Arg) {
        return _Arg;
    }
    unsafe static bool ChrIteratorsEqual(Native.chr* _Left, Native.chr* _Right) {
        return true;
    }
    /// <summary>
    /// Returns the tag pointer a untouched. The two range bounds are neither read nor compared, so
    /// the result never depends on the range.
    /// </summary>
    unsafe static Native._Really_trivial_ptr_iterator_tag* ReturnTrivialTagForPairRange(Native._Really_trivial_ptr_iterator_tag* a, HelpDimensionPair*** A_0, HelpDimensionPair*** A_1) {
        return a;
    }
    unsafe static Native.chr* ReturnChrPointer(Native.chr* _Arg) {
        return _Arg;
    }
    unsafe static Native.cih* ReturnCihPointer(Native.cih* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// The body is empty: the range ends and the comparer are accepted and ignored, so no chr
    /// element is reordered or read.
    /// </summary>
    unsafe static void NoOpChrRange(Native.chr* A_0, Native.chr* A_1, Native.Comparer A_2) { }
    unsafe static Native._Ref_count_base** ReturnRefCountPointerPointer(Native._Ref_count_base** _Arg) {
        return _Arg;
    }
    unsafe static HGM_LineDimension** ReturnLineDimensionPointerPointer(HGM_LineDimension** _Arg) {
        return _Arg;
    }
    unsafe static Native.ContainerDeu* ReturnDeuPointer(Native.ContainerDeu* _Arg) {
        return _Arg;
    }
    unsafe static Native.drl* ReturnDrlPointer(Native.drl* _Arg) {
        return _Arg;
    }
    unsafe static Native.drm* ReturnDrmPointer(Native.drm* _Arg) {
        return _Arg;
    }
    unsafe static Native.drn* ReturnDrnPointer(Native.drn* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Returns the left pointer; _Right is never read, so the result does not depend on the second
    /// argument.
    /// </summary>
    unsafe static Native.chr* ReturnFirstChrPointer(Native.chr* a, Native.chr* _Right) {
        return a;
    }
    unsafe static bool CihIteratorsEqual(Native.cih* A_0, Native.cih* A_1) {
        return true;
    }
    /// <summary>
    /// Reads the first eight bytes at a as a stored address and returns it typed as
    /// HelpDimensionPair**. a must be readable, but the loaded value is not checked for null.
    /// </summary>
    unsafe static HelpDimensionPair** LoadPointerFromDea(Native.NativeBlock8Part36* a) {
        return (HelpDimensionPair**)*(long*)a;
    }
    /// <summary>
    /// Returns a and ignores both range bounds, as ReturnTrivialTagForPairRange does.
    /// </summary>
    unsafe static Native._Really_trivial_ptr_iterator_tag* ReturnTrivialTagForBaseRange(Native._Really_trivial_ptr_iterator_tag* a, HelpDimensionPair*** A_0, HelpDimensionPair*** A_1) {
        return a;
    }
    /// <summary>
    /// Element distance between two iterators of different layouts that share an 8-byte address
    /// slot. The byte difference is shifted right by 3, which divides it by the 8-byte stride.
    /// Example: a left iterator holding 0x1040 and a right one holding 0x1018 differ by 0x28 = 40
    /// bytes, and 40 &gt;&gt; 3 = 5. If left is before right the difference is negative, and the
    /// arithmetic shift keeps the sign.
    /// </summary>
    unsafe static long BhiMinusBhhDistance(Native.NativeBlock8Part61* a, Native.NativeBlock8Part19* _Right) {
        return (*((long*)a) - *((long*)_Right)) >> 3;
    }
    /// <summary>
    /// Same byte-difference-divided-by-8 rule for two iterators of one layout. The count is exact
    /// only when both addresses lie in the same array, so that their difference is a multiple of 8.
    /// </summary>
    unsafe static long BhhMinusBhhDistance(Native.NativeBlock8Part19* a, Native.NativeBlock8Part19* _Right) {
        return (*((long*)a) - *((long*)_Right)) >> 3;
    }
    /// <summary>
    /// Like ReturnTrivialTagForBaseRange, but the range cells are HGM_Base**. The bounds are
    /// ignored and a is returned.
    /// </summary>
    unsafe static Native._Really_trivial_ptr_iterator_tag* ReturnTrivialTagForBaseRangeAlt(Native._Really_trivial_ptr_iterator_tag* a, HGM_Base*** A_0, HGM_Base*** A_1) {
        return a;
    }
    /// <summary>
    /// Exchanges the two HGM_Base pointers stored at _Left and _Right through a temporary. Only the
    /// pointer values move; the objects they point at are untouched. Passing the same address for
    /// both leaves the slot unchanged.
    /// </summary>
    unsafe static void SwapBasePointers(HGM_Base** _Left, HGM_Base** _Right) {
        HGM_Base* _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }
    /// <summary>
    /// Performs the same three-step exchange as SwapBasePointers, so either can be used where two
    /// base-pointer slots must trade places.
    /// </summary>
    unsafe static void SwapBasePointersCopy(HGM_Base** _Left, HGM_Base** _Right) {
        HGM_Base* _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }
    unsafe static HGM_Base** ReturnBasePointerPointer(HGM_Base** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Writes _Value into the 32-bit counter through an int view. In the default unchecked context
    /// the cast keeps the bit pattern, so 4294967295 is stored as -1, which is the same four bytes.
    /// </summary>
    unsafe static void StoreCounter(uint* _Counter, uint _Value) {
        *((int*)_Counter) = (int)_Value;
    }
    /// <summary>
    /// Returns null whatever reference-count block and type_info are given; neither argument is
    /// read.
    /// </summary>
    unsafe static void* ReturnNullTypeInfoPointer(Native._Ref_count_base* a, type_info* A_0) {
        return null;
    }
    unsafe static void NoOpVoidPointers(void* A_0, void* A_1) { }
}
unsafe partial class Module1
{
    /// <summary>
    /// Sends a selected scene item to a handler chosen by the CAD_OBJECT_TYPE that atsr reports for
    /// it. Each handler receives the item and selectedItem; only the HGMT_GROUP branch also passes
    /// scene. A type not listed in the switch leaves the method with no call. A leader group goes
    /// to HandleSpecialSelection, whose body is empty, so within this method both cases leave
    /// selectedItem as it was.
    /// </summary>
    unsafe static void DispatchSelectedItemByType(HGM_Base* item, SelectedItem* selectedItem, HGM_Scene* scene) {
        switch (atsr(item)) {
            case CAD_OBJECT_TYPE.HGMT_LEADER_GROUP: {
                HandleSpecialSelection(item, selectedItem);
                break;
            }
            case CAD_OBJECT_TYPE.HGMT_LINE: {
                aioe(item, selectedItem);
                break;
            }
            case CAD_OBJECT_TYPE.HGMT_LINEDIM: {
                airo(item, selectedItem);
                break;
            }
            case CAD_OBJECT_TYPE.HGMT_HATCH: {
                ainp(item, selectedItem);
                break;
            }
            case CAD_OBJECT_TYPE.HGMT_GROUPDATA: {
                aioz(item, selectedItem);
                break;
            }
            case CAD_OBJECT_TYPE.HGMT_GROUP: {
                aiqu(item, selectedItem, scene);
                break;
            }
        }
    }
    unsafe static void HandleSpecialSelection(HGM_Base* item, SelectedItem* selectedItem) { }
}
unsafe partial class Module1
{
    /// <summary>
    /// Reads the HGM_Hatch pointer from the first eight bytes of the record and passes it to
    /// UpdateHatch; hp is not used. AssignHatchPointer writes that same slot for this record type,
    /// so it must run first, or whatever the slot holds is handed on as a hatch.
    /// </summary>
    unsafe static void UpdateHatchFromHotPoint(NativeLayouts.Group02.NativeRecord022* a, HotPoint* hp) {
        UpdateHatch(*((HGM_Hatch**)a));
    }
    /// <summary>
    /// Copies the hatch pointer stored at b into the first eight bytes of a and returns a. b is the
    /// address of a pointer, so what is copied is the hatch's address, not the hatch itself.
    /// </summary>
    unsafe static NativeLayouts.Group02.NativeRecord022* AssignHatchPointer(NativeLayouts.Group02.NativeRecord022* a, HGM_Hatch** b) {
        *((long*)a) = (long)*((HGM_Hatch**)b);
        return a;
    }
    /// <summary>
    /// Works like UpdateHatchFromHotPoint for the second record layout, reading the slot that
    /// AssignSecondHatchPointer fills; hp is likewise unused.
    /// </summary>
    unsafe static void UpdateSecondHatchFromHotPoint(NativeLayouts.Group03.NativeRecord023* a, HotPoint* hp) {
        UpdateHatch(*((HGM_Hatch**)a));
    }
    /// <summary>
    /// Performs the same single-slot store as AssignHatchPointer, into the record type that
    /// UpdateSecondHatchFromHotPoint reads.
    /// </summary>
    unsafe static NativeLayouts.Group03.NativeRecord023* AssignSecondHatchPointer(NativeLayouts.Group03.NativeRecord023* a, HGM_Hatch** b) {
        *((long*)a) = (long)*((HGM_Hatch**)b);
        return a;
    }
    /// <summary>
    /// This and the six methods after it copy the HGM_Line pointer held at b into the first eight
    /// bytes of their own record type and return that record, so a line is bound to the record
    /// before it is passed on. None of them checks a, b or the loaded pointer for null.
    /// </summary>
    unsafe static NativeLayouts.Group05.NativeRecord033* AssignLineIteratorA(NativeLayouts.Group05.NativeRecord033* a, HGM_Line** b) {
        *((long*)a) = (long)*((HGM_Line**)b);
        return a;
    }
    unsafe static NativeLayouts.Group05.NativeRecord034* AssignLineIteratorB(NativeLayouts.Group05.NativeRecord034* a, HGM_Line** b) {
        *((long*)a) = (long)*((HGM_Line**)b);
        return a;
    }
    unsafe static NativeLayouts.Group05.NativeRecord040* AssignLineIteratorC(NativeLayouts.Group05.NativeRecord040* a, HGM_Line** b) {
        *((long*)a) = (long)*((HGM_Line**)b);
        return a;
    }
    unsafe static NativeLayouts.Group05.NativeRecord032* AssignLineIteratorD(NativeLayouts.Group05.NativeRecord032* a, HGM_Line** b) {
        *((long*)a) = (long)*((HGM_Line**)b);
        return a;
    }
    unsafe static NativeLayouts.Group05.NativeRecord036* AssignLineIteratorE(NativeLayouts.Group05.NativeRecord036* a, HGM_Line** b) {
        *((long*)a) = (long)*((HGM_Line**)b);
        return a;
    }
    unsafe static NativeLayouts.Group05.NativeRecord039* AssignLineIteratorF(NativeLayouts.Group05.NativeRecord039* a, HGM_Line** b) {
        *((long*)a) = (long)*((HGM_Line**)b);
        return a;
    }
    unsafe static NativeLayouts.Group05.NativeRecord031* AssignLineIteratorG(NativeLayouts.Group05.NativeRecord031* a, HGM_Line** b) {
        *((long*)a) = (long)*((HGM_Line**)b);
        return a;
    }
    /// <summary>
    /// Circle counterpart of the line assignments: this and the twelve methods below each store the
    /// HGM_Circle pointer held at b into the first eight bytes of their record and return that
    /// record.
    /// </summary>
    unsafe static NativeLayouts.Group01.NativeRecord012* AssignCircleIteratorA(NativeLayouts.Group01.NativeRecord012* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord006* AssignCircleIteratorB(NativeLayouts.Group01.NativeRecord006* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord018* AssignCircleIteratorC(NativeLayouts.Group01.NativeRecord018* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.AnimationPointerH* AssignCircleIteratorD(NativeLayouts.Group01.AnimationPointerH* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord003* AssignCircleIteratorE(NativeLayouts.Group01.NativeRecord003* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord009* AssignCircleIteratorF(NativeLayouts.Group01.NativeRecord009* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord004* AssignCircleIteratorG(NativeLayouts.Group01.NativeRecord004* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord015* AssignCircleIteratorH(NativeLayouts.Group01.NativeRecord015* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord002* AssignCircleIteratorI(NativeLayouts.Group01.NativeRecord002* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord001* AssignCircleIteratorJ(NativeLayouts.Group01.NativeRecord001* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord017* AssignCircleIteratorK(NativeLayouts.Group01.NativeRecord017* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord016* AssignCircleIteratorL(NativeLayouts.Group01.NativeRecord016* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static NativeLayouts.Group01.NativeRecord005* AssignCircleIteratorM(NativeLayouts.Group01.NativeRecord005* a, HGM_Circle** b) {
        *((long*)a) = (long)*((HGM_Circle**)b);
        return a;
    }
    unsafe static void HandleBasicSelection(HGM_Base* item, SelectedItem* selectedItem) { }
    /// <summary>
    /// Stores the HGM_LineDimension pointer held at b in the record's first eight bytes and returns
    /// the record. AssignLineDimensionIteratorB does the same for a second record type.
    /// </summary>
    unsafe static NativeLayouts.Group06.NativeRecord045* AssignLineDimensionIteratorA(NativeLayouts.Group06.NativeRecord045* a, HGM_LineDimension** b) {
        *((long*)a) = (long)*((HGM_LineDimension**)b);
        return a;
    }
    unsafe static NativeLayouts.Group06.NativeRecord043* AssignLineDimensionIteratorB(NativeLayouts.Group06.NativeRecord043* a, HGM_LineDimension** b) {
        *((long*)a) = (long)*((HGM_LineDimension**)b);
        return a;
    }
    /// <summary>
    /// atxc yields a block whose first eight bytes hold a base address for 48-byte entries. The
    /// entry at index is found by byte offset, so index 2 lands 96 bytes past that base. That
    /// address is viewed as an HGM_Point3D and handed, together with a, to atxa, and a is returned
    /// for chaining. index is not range-checked here, so it must stay below the number of entries
    /// the box holds.
    /// </summary>
    unsafe static Layouts.PackedVectorSet* GetBoundingBoxCornerFromBB(Layouts.PackedVectorSet* a, HGM_BoundingBox* bb, ulong index) {
        Native.bze* corners = atxc(bb);
        atxa((HGM_Point3D*)(*((long*)corners) + (long)(index * 48UL)), a);
        return a;
    }
    /// <summary>
    /// Group counterpart: this and the next three methods store the HGM_Group pointer held at b
    /// into the first slot of their record and return the record.
    /// </summary>
    unsafe static NativeLayouts.Group09.NativeRecord059* AssignGroupIteratorA(NativeLayouts.Group09.NativeRecord059* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    unsafe static NativeLayouts.Group09.NativeRecord058* AssignGroupIteratorB(NativeLayouts.Group09.NativeRecord058* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    unsafe static NativeLayouts.Group09.NativeRecord061* AssignGroupIteratorC(NativeLayouts.Group09.NativeRecord061* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    unsafe static NativeLayouts.Group09.NativeRecord064* AssignGroupIteratorD(NativeLayouts.Group09.NativeRecord064* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    /// <summary>
    /// Reads the SelectedVirtualGroup pointer from the record's first eight bytes and calls
    /// ResizeGroup with pointOnScene and the index pair 0 and 2; hotpoint is not used. The four
    /// resize variants pass (0,2), (1,3), (2,0) and (3,1), and in each the second index is the
    /// first plus two, modulo four. The record's slot must already hold a valid group pointer.
    /// </summary>
    unsafe static void ResizeGroupFromCornerA(NativeLayouts.Group10.NativeRecord073* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        ResizeGroup(*((SelectedVirtualGroup**)a), pointOnScene, 0, 2);
    }
    /// <summary>
    /// Stores the SelectedVirtualGroup pointer held at b in the record's first slot and returns the
    /// record. The other AssignVirtualGroupIterator methods do the same for their own record types.
    /// </summary>
    unsafe static NativeLayouts.Group10.NativeRecord070* AssignVirtualGroupIteratorA(NativeLayouts.Group10.NativeRecord070* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    /// <summary>
    /// Resize variant with index pair 1 and 3.
    /// </summary>
    unsafe static void ResizeGroupFromCornerB(NativeLayouts.Group10.NativeRecord072* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        ResizeGroup(*((SelectedVirtualGroup**)a), pointOnScene, 1, 3);
    }
    unsafe static NativeLayouts.Group10.NativeRecord069* AssignVirtualGroupIteratorB(NativeLayouts.Group10.NativeRecord069* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    /// <summary>
    /// Index pair 2 and 0, the reverse of ResizeGroupFromCornerA's pair.
    /// </summary>
    unsafe static void ResizeGroupFromCornerC(NativeLayouts.Group10.NativeRecord074* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        ResizeGroup(*((SelectedVirtualGroup**)a), pointOnScene, 2, 0);
    }
    unsafe static NativeLayouts.Group10.NativeRecord068* AssignVirtualGroupIteratorC(NativeLayouts.Group10.NativeRecord068* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    /// <summary>
    /// Index pair 3 and 1, the reverse of ResizeGroupFromCornerB's pair.
    /// </summary>
    unsafe static void ResizeGroupFromCornerD(NativeLayouts.Group10.NativeRecord071* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        ResizeGroup(*((SelectedVirtualGroup**)a), pointOnScene, 3, 1);
    }
    unsafe static NativeLayouts.Group10.NativeRecord067* AssignVirtualGroupIteratorD(NativeLayouts.Group10.NativeRecord067* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    /// <summary>
    /// Uses the same layout as the resize variants but calls RotateGroup. The group pointer comes
    /// from the record's first slot, and the four rotate methods pass the same index pairs (0,2),
    /// (1,3), (2,0) and (3,1); hotpoint is unused.
    /// </summary>
    unsafe static void RotateGroupFromCornerA(NativeLayouts.Group12.NativeRecord087* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        RotateGroup(*((SelectedVirtualGroup**)a), pointOnScene, 0, 2);
    }
    /// <summary>
    /// Store for a record type on the rotate path: writes the group pointer held at b into the
    /// record's first slot and returns the record.
    /// </summary>
    unsafe static NativeLayouts.Group12.NativeRecord090* AssignRotateVirtualGroupIteratorA(NativeLayouts.Group12.NativeRecord090* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    unsafe static void RotateGroupFromCornerB(NativeLayouts.Group12.NativeRecord092* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        RotateGroup(*((SelectedVirtualGroup**)a), pointOnScene, 1, 3);
    }
    unsafe static NativeLayouts.Group12.NativeRecord089* AssignRotateVirtualGroupIteratorB(NativeLayouts.Group12.NativeRecord089* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    unsafe static void RotateGroupFromCornerC(NativeLayouts.Group12.NativeRecord094* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        RotateGroup(*((SelectedVirtualGroup**)a), pointOnScene, 2, 0);
    }
    unsafe static NativeLayouts.Group12.NativeRecord093* AssignRotateVirtualGroupIteratorC(NativeLayouts.Group12.NativeRecord093* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    unsafe static void RotateGroupFromCornerD(NativeLayouts.Group12.NativeRecord091* a, Layouts.PackedVectorSet pointOnScene, HotPoint* hotpoint) {
        RotateGroup(*((SelectedVirtualGroup**)a), pointOnScene, 3, 1);
    }
    unsafe static NativeLayouts.Group12.NativeRecord088* AssignRotateVirtualGroupIteratorD(NativeLayouts.Group12.NativeRecord088* a, SelectedVirtualGroup** b) {
        *((long*)a) = (long)*((SelectedVirtualGroup**)b);
        return a;
    }
    /// <summary>
    /// This and the next three methods store an HGM_Group pointer held at b into the first slot of
    /// four more record types, just as AssignGroupIteratorA to D do.
    /// </summary>
    unsafe static NativeLayouts.Group11.NativeRecord083* AssignGroupIteratorE(NativeLayouts.Group11.NativeRecord083* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    unsafe static NativeLayouts.Group11.NativeRecord085* AssignGroupIteratorF(NativeLayouts.Group11.NativeRecord085* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    unsafe static NativeLayouts.Group11.NativeRecord077* AssignGroupIteratorG(NativeLayouts.Group11.NativeRecord077* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    unsafe static NativeLayouts.Group11.NativeRecord080* AssignGroupIteratorH(NativeLayouts.Group11.NativeRecord080* a, HGM_Group** b) {
        *((long*)a) = (long)*((HGM_Group**)b);
        return a;
    }
    /// <summary>
    /// Compares the addresses the two iterators hold, not the elements they refer to, so iterators
    /// over equal values in different slots are unequal. CompareIteratorsEqual is its exact
    /// negation.
    /// </summary>
    unsafe static bool CompareIteratorsNotEqual(Native.NativeBlock8Part50* a, Native.NativeBlock8Part50* _Right) {
        return *((long*)a) != *((long*)_Right);
    }
    /// <summary>
    /// Moves the stored address forward by one 16-byte element, so 0x2000 becomes 0x2010. The
    /// stride is 16 rather than 8, so these iterators step over entries two 8-byte words wide.
    /// </summary>
    unsafe static Native.NativeBlock8Part89* AdvanceDycIterator(Native.NativeBlock8Part89* a) {
        *((long*)a) += 16;
        return a;
    }
    /// <summary>
    /// Returns the current element address as a dyd pointer without reading the element.
    /// </summary>
    unsafe static Native.dyd* LoadPointerFromDyc(Native.NativeBlock8Part89* a) {
        return (Native.dyd*)*((long*)a);
    }
    /// <summary>
    /// Copies the eight-byte address from a into b and returns b. The source comes first and the
    /// destination second, which is the opposite order from StorePointerInDyc and
    /// StorePointerInDyb.
    /// </summary>
    unsafe static Native.NativeBlock8Part89* CopyPointerToDyc(Native.dye* a, Native.NativeBlock8Part89* b) {
        *((long*)b) = *((long*)a);
        return b;
    }
    /// <summary>
    /// Reads the HGM_LineDimension pointer stored in the first eight bytes at a; the result is not
    /// checked for null.
    /// </summary>
    unsafe static HGM_LineDimension* LoadLineDimensionFromDre(Native.dre* a) {
        return (HGM_LineDimension*)*((long*)a);
    }
    unsafe static bool CompareIteratorsEqual(Native.NativeBlock8Part50* a, Native.NativeBlock8Part50* _Right) {
        return *((long*)a) == *((long*)_Right);
    }
    /// <summary>
    /// Takes the same 16-byte step as AdvanceDycIterator for the other layout. An advanced iterator
    /// therefore meets an end iterator under CompareIteratorsEqual only if the two started a whole
    /// number of 16-byte entries apart.
    /// </summary>
    unsafe static Native.NativeBlock8Part50* AdvanceDybIterator(Native.NativeBlock8Part50* a) {
        *((long*)a) += 16;
        return a;
    }
    unsafe static Native.dyd* LoadPointerFromDyb(Native.NativeBlock8Part50* a) {
        return (Native.dyd*)*((long*)a);
    }
    /// <summary>
    /// Points the iterator at _Parg by storing its address and returns the iterator. _Pvector is
    /// not read, so no link to a container is recorded.
    /// </summary>
    unsafe static Native.NativeBlock8Part89* StorePointerInDyc(Native.NativeBlock8Part89* a, Native.dyd* _Parg, Native._Container_base0* _Pvector) {
        *((long*)a) = (long)_Parg;
        return a;
    }
    /// <summary>
    /// Reinterprets the block's address as the address of a dyd pointer, so dereferencing the
    /// result reads the block's first eight bytes.
    /// </summary>
    unsafe static Native.dyd** CastToDydPointerPointer(Native.NativeBlock24Part04* a) {
        return (Native.dyd**)a;
    }
    unsafe static Native.dyg* CastToDygPointer(Native.NativeBlock24Part04* a) {
        return (Native.dyg*)a;
    }
    /// <summary>
    /// Like every other Cast method here, this gives the same address a different type: nothing is
    /// copied or checked, so the result is null exactly when a is.
    /// </summary>
    unsafe static Native.NativeHandle* CastDexToDyh(Native.ContainerDex* a) {
        return (Native.NativeHandle*)a;
    }
    /// <summary>
    /// Accepts a hot point range and returns without touching it.
    /// </summary>
    unsafe static void NoOpHotPointRange(Native.RangeDef* a, IHotPoint** A_0, IHotPoint** A_1) { }
    unsafe static Native.dyg* CastEcpToDyg(Native.ecp* a) {
        return (Native.dyg*)a;
    }
    unsafe static void NoOpIteratorPair(Native.NativeBlock8Part50* a, Native.NativeBlock8Part50* A_0) { }
    /// <summary>
    /// Performs the same store as StorePointerInDyc for the other layout; _Pvector is ignored.
    /// </summary>
    unsafe static Native.NativeBlock8Part50* StorePointerInDyb(Native.NativeBlock8Part50* a, Native.dyd* _Parg, Native._Container_base0* _Pvector) {
        *((long*)a) = (long)_Parg;
        return a;
    }
    unsafe static Native.NativeHandle* CastDfjToDyh(Native.PolylineAllocatorSource* a) {
        return (Native.NativeHandle*)a;
    }
    /// <summary>
    /// Moves the stored address back by _Off eight-byte steps, so an _Off of 2 subtracts 16. A
    /// negative _Off moves it forward. It is AdvanceDeeIterator with the sign reversed.
    /// </summary>
    unsafe static Native.NativeBlock8Part80* RetreatDeeIterator(Native.NativeBlock8Part80* a, long _Off) {
        *((long*)a) += _Off * -8;
        return a;
    }
    /// <summary>
    /// Views the container's first field as an IHotPoint** cell: dereferencing the result reads the
    /// container's first eight bytes.
    /// </summary>
    unsafe static IHotPoint*** CastDexToHotPointPointerPointer(Native.ContainerDex* a) {
        return (IHotPoint***)a;
    }
    /// <summary>
    /// Largest element count for arrays of eight-byte hot point pointers. 2305843009213693951 is
    /// ulong.MaxValue divided by 8 with the remainder dropped, so count times 8 still fits in a
    /// ulong (the product is 18446744073709551608). a is ignored, and the other
    /// ReturnMaxElementCount methods return the same value.
    /// </summary>
    unsafe static ulong ReturnMaxElementCount(Native.RangeDef* a) {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// Forward counterpart of RetreatDeeIterator, using the same 8-byte stride.
    /// </summary>
    unsafe static Native.NativeBlock8Part80* AdvanceDeeIterator(Native.NativeBlock8Part80* a, long _Off) {
        *((long*)a) += _Off * 8;
        return a;
    }
    unsafe static ulong ReturnMaxElementCountFromNil(Native.NativeHandle* a, Native.NilTag A_0) {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// Releases a block of pointer slots through adbm, passing the element count and an element
    /// size of 8, the same size AllocateHotPointArray gives adbl. The handle a is not used.
    /// </summary>
    unsafe static void DeallocateHotPointArray(Native.NativeHandle* a, IHotPoint** _Ptr, ulong _Count) {
        adbm((void*)_Ptr, _Count, 8UL);
    }
    /// <summary>
    /// Requests _Count slots of 8 bytes each from adbl and returns them typed as IHotPoint**. This
    /// method writes nothing into the slots.
    /// </summary>
    unsafe static IHotPoint** AllocateHotPointArray(Native.NativeHandle* a, ulong _Count) {
        return (IHotPoint**)adbl(_Count, 8UL, true);
    }
    unsafe static Native.NativeBlock24Part122* CastDexToDey2(Native.ContainerDex* a) {
        return (Native.NativeBlock24Part122*)a;
    }
    unsafe static Native.NativeHandle* CastDexToDyhView(Native.ContainerDex* a) {
        return (Native.NativeHandle*)a;
    }
    unsafe static void NoOpDexRelease(Native.ContainerDex* a) { }
    unsafe static void NoOpHotPointRangeFirstLast(Native.RangeDef* a, IHotPoint** _First, IHotPoint** _Last) { }
    unsafe static Native.NativeBlock24Part122* CastDfjToDey(Native.PolylineAllocatorSource* a) {
        return (Native.NativeBlock24Part122*)a;
    }
    unsafe static Native.NativeHandle* CastDfjToDyhView(Native.PolylineAllocatorSource* a) {
        return (Native.NativeHandle*)a;
    }
    /// <summary>
    /// Performs the same in-place 8-byte advance as AdvanceDeeIterator, for another iterator
    /// layout.
    /// </summary>
    unsafe static Native.NativeBlock8Part40* AdvanceDedIterator(Native.NativeBlock8Part40* a, long _Off) {
        *((long*)a) += _Off * 8;
        return a;
    }
    /// <summary>
    /// Returns the same limit as ReturnMaxElementCount; the allocator is not consulted.
    /// </summary>
    unsafe static ulong ReturnMaxElementCountEcr(Native.NativeAllocator* _Al) {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// Makes the same request as AllocateHotPointArray through an allocator-typed entry point:
    /// _Count and the size 8 go to adbl unchanged, and a is ignored.
    /// </summary>
    unsafe static IHotPoint** AllocateHotPointArrayEcr(Native.NativeAllocator* a, ulong _Count) {
        return (IHotPoint**)adbl(_Count, 8UL, true);
    }
    /// <summary>
    /// Release counterpart of AllocateHotPointArrayEcr, passing the same 8-byte element size to
    /// adbm.
    /// </summary>
    unsafe static void DeallocateHotPointArrayEcr(Native.NativeAllocator* a, IHotPoint** _Ptr, ulong _Count) {
        adbm((void*)_Ptr, _Count, 8UL);
    }
    unsafe static ulong ReturnMaxElementCountOfEcr(Native.NativeAllocator* a) {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// Identity for hot point pointer arguments; ReturnHotPointPointer and the Val and Arg variants
    /// behave the same way.
    /// </summary>
    unsafe static IHotPoint** ReturnHotPointPointerValue(IHotPoint** _Val) {
        return _Val;
    }
    unsafe static IHotPoint** ReturnHotPointPointer(IHotPoint** _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Stores the pointer held at b into the slot _Ptr when _Ptr is not null. With a null _Ptr
    /// nothing is written and b is not read. a is not used.
    /// </summary>
    unsafe static void AssignHotPointIfNotNullA(Native.NativeHandle* a, IHotPoint** _Ptr, IHotPoint** b) {
        if (_Ptr != null) {
            *((long*)_Ptr) = *((long*)b);
        }
    }
    /// <summary>
    /// Performs the same guarded copy as AssignHotPointIfNotNullA, and so does
    /// AssignHotPointIfNotNullC below: a null destination is skipped without reading b.
    /// </summary>
    unsafe static void AssignHotPointIfNotNullB(Native.NativeHandle* a, IHotPoint** _Ptr, IHotPoint** b) {
        if (_Ptr != null) {
            *((long*)_Ptr) = *((long*)b);
        }
    }
    unsafe static IHotPoint** ReturnHotPointPointerVal(IHotPoint** _Val) {
        return _Val;
    }
    unsafe static IHotPoint** ReturnHotPointPointerArg(IHotPoint** _Arg) {
        return _Arg;
    }
    unsafe static void AssignHotPointIfNotNullC(Native.NativeHandle* a, IHotPoint** _Ptr, IHotPoint** b) {
        if (_Ptr != null) {
            *((long*)_Ptr) = *((long*)b);
        }
    }
    /// <summary>
    /// Takes a range and an allocator and does nothing, so the elements in the range are left as
    /// they are.
    /// </summary>
    unsafe static void NoOpHotPointRangeWithAlloc(IHotPoint** _First, IHotPoint** _Last, Native.NativeHandle* _Al) { }
}
unsafe partial class Module1
{
    /// <summary>
    /// Identity conversion: this and every PassThroughPointer method below return the pointer they
    /// are given, with no dereference, copy or null check, so a null argument comes back as null.
    /// </summary>
    unsafe static NativeLayouts.Group14.NativeRecord100* PassThroughPointer01(NativeLayouts.Group14.NativeRecord100* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group14.NativeRecord098* PassThroughPointer02(NativeLayouts.Group14.NativeRecord098* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group14.NativeRecord099* PassThroughPointer03(NativeLayouts.Group14.NativeRecord099* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group13.NativeRecord097* PassThroughPointer04(NativeLayouts.Group13.NativeRecord097* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group13.NativeRecord095* PassThroughPointer05(NativeLayouts.Group13.NativeRecord095* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group13.NativeRecord096* PassThroughPointer06(NativeLayouts.Group13.NativeRecord096* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group04.NativeRecord025* PassThroughPointer07(NativeLayouts.Group04.NativeRecord025* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group04.NativeRecord026* PassThroughPointer08(NativeLayouts.Group04.NativeRecord026* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group04.NativeRecord024* PassThroughPointer09(NativeLayouts.Group04.NativeRecord024* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group04.NativeRecord027* PassThroughPointer10(NativeLayouts.Group04.NativeRecord027* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group04.NativeRecord029* PassThroughPointer11(NativeLayouts.Group04.NativeRecord029* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group04.NativeRecord030* PassThroughPointer12(NativeLayouts.Group04.NativeRecord030* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group04.NativeRecord028* PassThroughPointer13(NativeLayouts.Group04.NativeRecord028* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group02.NativeRecord022* PassThroughPointer14(NativeLayouts.Group02.NativeRecord022* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group03.NativeRecord023* PassThroughPointer15(NativeLayouts.Group03.NativeRecord023* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group07.NativeRecord053* PassThroughPointer16(NativeLayouts.Group07.NativeRecord053* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group07.NativeRecord048* PassThroughPointer17(NativeLayouts.Group07.NativeRecord048* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group07.NativeRecord050* PassThroughPointer18(NativeLayouts.Group07.NativeRecord050* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group07.NativeRecord051* PassThroughPointer19(NativeLayouts.Group07.NativeRecord051* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group07.NativeRecord049* PassThroughPointer20(NativeLayouts.Group07.NativeRecord049* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group07.NativeRecord047* PassThroughPointer21(NativeLayouts.Group07.NativeRecord047* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group07.NativeRecord052* PassThroughPointer22(NativeLayouts.Group07.NativeRecord052* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord037* PassThroughPointer23(NativeLayouts.Group05.NativeRecord037* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord033* PassThroughPointer24(NativeLayouts.Group05.NativeRecord033* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord034* PassThroughPointer25(NativeLayouts.Group05.NativeRecord034* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord040* PassThroughPointer26(NativeLayouts.Group05.NativeRecord040* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord035* PassThroughPointer27(NativeLayouts.Group05.NativeRecord035* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord032* PassThroughPointer28(NativeLayouts.Group05.NativeRecord032* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord036* PassThroughPointer29(NativeLayouts.Group05.NativeRecord036* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord039* PassThroughPointer30(NativeLayouts.Group05.NativeRecord039* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord038* PassThroughPointer31(NativeLayouts.Group05.NativeRecord038* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group05.NativeRecord031* PassThroughPointer32(NativeLayouts.Group05.NativeRecord031* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord007* PassThroughPointer33(NativeLayouts.Group01.NativeRecord007* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord012* PassThroughPointer34(NativeLayouts.Group01.NativeRecord012* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord006* PassThroughPointer35(NativeLayouts.Group01.NativeRecord006* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord008* PassThroughPointer36(NativeLayouts.Group01.NativeRecord008* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord019* PassThroughPointer37(NativeLayouts.Group01.NativeRecord019* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord010* PassThroughPointer38(NativeLayouts.Group01.NativeRecord010* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord018* PassThroughPointer39(NativeLayouts.Group01.NativeRecord018* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.AnimationPointerH* PassThroughPointer40(NativeLayouts.Group01.AnimationPointerH* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord020* PassThroughPointer41(NativeLayouts.Group01.NativeRecord020* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord003* PassThroughPointer42(NativeLayouts.Group01.NativeRecord003* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord013* PassThroughPointer43(NativeLayouts.Group01.NativeRecord013* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord009* PassThroughPointer44(NativeLayouts.Group01.NativeRecord009* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord004* PassThroughPointer45(NativeLayouts.Group01.NativeRecord004* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.AnimationPointerN* PassThroughPointer46(NativeLayouts.Group01.AnimationPointerN* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord015* PassThroughPointer47(NativeLayouts.Group01.NativeRecord015* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord014* PassThroughPointer48(NativeLayouts.Group01.NativeRecord014* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord002* PassThroughPointer49(NativeLayouts.Group01.NativeRecord002* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord001* PassThroughPointer50(NativeLayouts.Group01.NativeRecord001* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord021* PassThroughPointer51(NativeLayouts.Group01.NativeRecord021* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord017* PassThroughPointer52(NativeLayouts.Group01.NativeRecord017* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord011* PassThroughPointer53(NativeLayouts.Group01.NativeRecord011* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord016* PassThroughPointer54(NativeLayouts.Group01.NativeRecord016* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group01.NativeRecord005* PassThroughPointer55(NativeLayouts.Group01.NativeRecord005* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// The same identity rule holds for the k.Core4 probe types from here through
    /// PassThroughPointer64.
    /// </summary>
    unsafe static k.Core4.ProbeDvx* PassThroughPointer56(k.Core4.ProbeDvx* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDvw* PassThroughPointer57(k.Core4.ProbeDvw* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDvv* PassThroughPointer58(k.Core4.ProbeDvv* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDvy* PassThroughPointer59(k.Core4.ProbeDvy* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDvz* PassThroughPointer60(k.Core4.ProbeDvz* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDwc* PassThroughPointer61(k.Core4.ProbeDwc* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDwb* PassThroughPointer62(k.Core4.ProbeDwb* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDwa* PassThroughPointer63(k.Core4.ProbeDwa* _Arg) {
        return _Arg;
    }
    unsafe static k.Core4.ProbeDwd* PassThroughPointer64(k.Core4.ProbeDwd* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group06.NativeRecord041* PassThroughPointer65(NativeLayouts.Group06.NativeRecord041* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group06.NativeRecord045* PassThroughPointer66(NativeLayouts.Group06.NativeRecord045* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group06.NativeRecord046* PassThroughPointer67(NativeLayouts.Group06.NativeRecord046* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group06.NativeRecord042* PassThroughPointer68(NativeLayouts.Group06.NativeRecord042* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group06.NativeRecord043* PassThroughPointer69(NativeLayouts.Group06.NativeRecord043* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group06.NativeRecord044* PassThroughPointer70(NativeLayouts.Group06.NativeRecord044* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord063* PassThroughPointer71(NativeLayouts.Group09.NativeRecord063* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord059* PassThroughPointer72(NativeLayouts.Group09.NativeRecord059* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord062* PassThroughPointer73(NativeLayouts.Group09.NativeRecord062* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord066* PassThroughPointer74(NativeLayouts.Group09.NativeRecord066* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord058* PassThroughPointer75(NativeLayouts.Group09.NativeRecord058* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord055* PassThroughPointer76(NativeLayouts.Group09.NativeRecord055* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord060* PassThroughPointer77(NativeLayouts.Group09.NativeRecord060* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord061* PassThroughPointer78(NativeLayouts.Group09.NativeRecord061* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord065* PassThroughPointer79(NativeLayouts.Group09.NativeRecord065* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord056* PassThroughPointer80(NativeLayouts.Group09.NativeRecord056* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord064* PassThroughPointer81(NativeLayouts.Group09.NativeRecord064* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group09.NativeRecord057* PassThroughPointer82(NativeLayouts.Group09.NativeRecord057* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord073* PassThroughPointer83(NativeLayouts.Group10.NativeRecord073* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord070* PassThroughPointer84(NativeLayouts.Group10.NativeRecord070* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord072* PassThroughPointer85(NativeLayouts.Group10.NativeRecord072* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord069* PassThroughPointer86(NativeLayouts.Group10.NativeRecord069* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord074* PassThroughPointer87(NativeLayouts.Group10.NativeRecord074* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord068* PassThroughPointer88(NativeLayouts.Group10.NativeRecord068* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord071* PassThroughPointer89(NativeLayouts.Group10.NativeRecord071* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group10.NativeRecord067* PassThroughPointer90(NativeLayouts.Group10.NativeRecord067* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group12.NativeRecord087* PassThroughPointer91(NativeLayouts.Group12.NativeRecord087* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group12.NativeRecord090* PassThroughPointer92(NativeLayouts.Group12.NativeRecord090* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group12.NativeRecord092* PassThroughPointer93(NativeLayouts.Group12.NativeRecord092* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group12.NativeRecord089* PassThroughPointer94(NativeLayouts.Group12.NativeRecord089* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group12.NativeRecord094* PassThroughPointer95(NativeLayouts.Group12.NativeRecord094* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group12.NativeRecord093* PassThroughPointer96(NativeLayouts.Group12.NativeRecord093* _Arg) {
        return _Arg;
    }
    unsafe static NativeLayouts.Group12.NativeRecord091* PassThroughPointer97(NativeLayouts.Group12.NativeRecord091* _Arg) {
        return _Arg;
    }
}
