/*
 * Reinterprets pointers to native record handles as typed layout pointers and as a shared
 * NullableBase pointer, and releases native arrays by forwarding a pointer, an element count and a
 * per-type constant to adbm. The methods come in repeating groups: a Deallocate method, then a
 * Record cast, a RecordConst cast with the identical body, and a Base cast for the next handle
 * type. None of these methods reads, writes or checks memory, so each result is only as valid as
 * the pointer the caller passes in. The Accept methods at the end return true for any record
 * pointer, and the Assign methods hand back their first argument.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Converts the typed element pointer to void* and passes it, the caller's _Count and the
    /// constant 16 to adbm, returning nothing. _Count goes through unchanged as a ulong, so nothing
    /// is multiplied or range-checked here: a count of 5 arrives at adbm as 5, with 16 beside it.
    /// Whatever happens on a null pointer or a zero count is decided inside adbm.
    /// </summary>
    static internal unsafe void DeallocateErb(Native.ResultErb* a, Native.egk* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    /// <summary>
    /// A C# pointer cast only reinterprets the address, so this copies nothing, reads nothing and
    /// cannot fail. A null erc pointer yields a null NativeRecord011 pointer, and writes through
    /// the result change the same bytes the erc pointer addresses.
    /// </summary>
    static internal unsafe NativeLayouts.Group01.NativeRecord011* GetErcRecord(Native.erc* a)
        => (NativeLayouts.Group01.NativeRecord011*)a;

    /// <summary>
    /// Has the same body and return type as GetErcRecord. C# has no const pointers, so the returned
    /// NativeRecord011 pointer can be written through exactly like the other one; the only
    /// difference between the two methods is the name.
    /// </summary>
    static internal unsafe NativeLayouts.Group01.NativeRecord011* GetErcRecordConst(Native.erc* a)
        => (NativeLayouts.Group01.NativeRecord011*)a;

    /// <summary>
    /// Returns the same address again, typed as NullableBase*. For any erc pointer p,
    /// (void*)GetErcBase(p) equals (void*)GetErcRecord(p), so code mixing the two views works on
    /// one block of memory, not on two copies.
    /// </summary>
    static internal unsafe Native.NullableBase* GetErcBase(Native.erc* a)
        => (Native.NullableBase*)a;

    /// <summary>
    /// Same forwarding as DeallocateErb, but the constant passed to adbm is 24 instead of 16.
    /// Across this file the constant is 16, 24, 32 or 40 depending on the element type. A new
    /// Deallocate method copied from a neighbour therefore carries that neighbour's constant, and
    /// the value has to be set for the new type.
    /// </summary>
    static internal unsafe void DeallocateErd(Native.ResultErd* a, Native.egl* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group01.NativeRecord017* GetEreRecord(Native.ere* a)
        => (NativeLayouts.Group01.NativeRecord017*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord017* GetEreRecordConst(Native.ere* a)
        => (NativeLayouts.Group01.NativeRecord017*)a;

    static internal unsafe Native.NullableBase* GetEreBase(Native.ere* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErf(Native.ResultErf* a, Native.egm* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    /// <summary>
    /// The layout numbers do not follow the order of the handle letters: erc maps to
    /// NativeRecord011, ere to 017, erg to 021 and eri to 001. Which layout a handle type uses can
    /// only be read from its own method, not inferred from its position in the sequence.
    /// </summary>
    static internal unsafe NativeLayouts.Group01.NativeRecord021* GetErgRecord(Native.erg* a)
        => (NativeLayouts.Group01.NativeRecord021*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord021* GetErgRecordConst(Native.erg* a)
        => (NativeLayouts.Group01.NativeRecord021*)a;

    static internal unsafe Native.NullableBase* GetErgBase(Native.erg* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErh(Native.ResultErh* a, Native.egn* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group01.NativeRecord001* GetEriRecord(Native.eri* a)
        => (NativeLayouts.Group01.NativeRecord001*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord001* GetEriRecordConst(Native.eri* a)
        => (NativeLayouts.Group01.NativeRecord001*)a;

    static internal unsafe Native.NullableBase* GetEriBase(Native.eri* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErj(Native.ResultErj* a, Native.ego* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord002* GetErkRecord(Native.erk* a)
        => (NativeLayouts.Group01.NativeRecord002*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord002* GetErkRecordConst(Native.erk* a)
        => (NativeLayouts.Group01.NativeRecord002*)a;

    static internal unsafe Native.NullableBase* GetErkBase(Native.erk* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErl(Native.ResultErl* a, Native.egp* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord014* GetErmRecord(Native.erm* a)
        => (NativeLayouts.Group01.NativeRecord014*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord014* GetErmRecordConst(Native.erm* a)
        => (NativeLayouts.Group01.NativeRecord014*)a;

    static internal unsafe Native.NullableBase* GetErmBase(Native.erm* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErn(Native.ResultErn* a, Native.egq* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group01.NativeRecord015* GetEroRecord(Native.ero* a)
        => (NativeLayouts.Group01.NativeRecord015*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord015* GetEroRecordConst(Native.ero* a)
        => (NativeLayouts.Group01.NativeRecord015*)a;

    static internal unsafe Native.NullableBase* GetEroBase(Native.ero* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErp(Native.ResultErp* a, Native.egr* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    /// <summary>
    /// The target type is AnimationPointerN rather than a numbered NativeRecord, but the mechanics
    /// are unchanged: a plain reinterpreting cast of the erq address with no conversion of
    /// contents.
    /// </summary>
    static internal unsafe NativeLayouts.Group01.AnimationPointerN* GetErqRecord(Native.erq* a)
        => (NativeLayouts.Group01.AnimationPointerN*)a;

    static internal unsafe NativeLayouts.Group01.AnimationPointerN* GetErqRecordConst(Native.erq* a)
        => (NativeLayouts.Group01.AnimationPointerN*)a;

    static internal unsafe Native.NullableBase* GetErqBase(Native.erq* a)
        => (Native.NullableBase*)a;

    /// <summary>
    /// Passes 24 to adbm. The egs array pointer is the only pointer forwarded, so the ResultErr
    /// argument has no influence on what adbm receives.
    /// </summary>
    static internal unsafe void DeallocateErr(Native.ResultErr* a, Native.egs* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group01.NativeRecord004* GetErsRecord(Native.ers* a)
        => (NativeLayouts.Group01.NativeRecord004*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord004* GetErsRecordConst(Native.ers* a)
        => (NativeLayouts.Group01.NativeRecord004*)a;

    static internal unsafe Native.NullableBase* GetErsBase(Native.ers* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErt(Native.ResultErt* a, Native.egt* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord009* GetEruRecord(Native.eru* a)
        => (NativeLayouts.Group01.NativeRecord009*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord009* GetEruRecordConst(Native.eru* a)
        => (NativeLayouts.Group01.NativeRecord009*)a;

    static internal unsafe Native.NullableBase* GetEruBase(Native.eru* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErv(Native.ResultErv* a, Native.egu* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord013* GetErwRecord(Native.erw* a)
        => (NativeLayouts.Group01.NativeRecord013*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord013* GetErwRecordConst(Native.erw* a)
        => (NativeLayouts.Group01.NativeRecord013*)a;

    static internal unsafe Native.NullableBase* GetErwBase(Native.erw* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErx(Native.ResultErx* a, Native.egv* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group01.NativeRecord003* GetEryRecord(Native.ery* a)
        => (NativeLayouts.Group01.NativeRecord003*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord003* GetEryRecordConst(Native.ery* a)
        => (NativeLayouts.Group01.NativeRecord003*)a;

    static internal unsafe Native.NullableBase* GetEryBase(Native.ery* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateErz(Native.ResultErz* a, Native.egw* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord020* GetEsaRecord(Native.esa* a)
        => (NativeLayouts.Group01.NativeRecord020*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord020* GetEsaRecordConst(Native.esa* a)
        => (NativeLayouts.Group01.NativeRecord020*)a;

    static internal unsafe Native.NullableBase* GetEsaBase(Native.esa* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsb(Native.ResultEsb* a, Native.egx* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    /// <summary>
    /// The second non-numbered layout in the file, AnimationPointerH. As with AnimationPointerN,
    /// both the Record and RecordConst accessors for esc return this same type.
    /// </summary>
    static internal unsafe NativeLayouts.Group01.AnimationPointerH* GetEscRecord(Native.esc* a)
        => (NativeLayouts.Group01.AnimationPointerH*)a;

    static internal unsafe NativeLayouts.Group01.AnimationPointerH* GetEscRecordConst(Native.esc* a)
        => (NativeLayouts.Group01.AnimationPointerH*)a;

    static internal unsafe Native.NullableBase* GetEscBase(Native.esc* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsd(Native.ResultEsd* a, Native.egy* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord018* GetEseRecord(Native.ese* a)
        => (NativeLayouts.Group01.NativeRecord018*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord018* GetEseRecordConst(Native.ese* a)
        => (NativeLayouts.Group01.NativeRecord018*)a;

    static internal unsafe Native.NullableBase* GetEseBase(Native.ese* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsf(Native.ResultEsf* a, Native.egz* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord010* GetEsgRecord(Native.esg* a)
        => (NativeLayouts.Group01.NativeRecord010*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord010* GetEsgRecordConst(Native.esg* a)
        => (NativeLayouts.Group01.NativeRecord010*)a;

    static internal unsafe Native.NullableBase* GetEsgBase(Native.esg* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsh(Native.ResultEsh* a, Native.eha* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group01.NativeRecord019* GetEsiRecord(Native.esi* a)
        => (NativeLayouts.Group01.NativeRecord019*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord019* GetEsiRecordConst(Native.esi* a)
        => (NativeLayouts.Group01.NativeRecord019*)a;

    static internal unsafe Native.NullableBase* GetEsiBase(Native.esi* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsj(Native.ResultEsj* a, Native.ehb* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    /// <summary>
    /// esk maps to NativeRecord008 in Group01. A wrong pairing here would not be caught by the
    /// compiler, since any pointer type can be cast to any other, and it would only show up as
    /// misread fields at run time.
    /// </summary>
    static internal unsafe NativeLayouts.Group01.NativeRecord008* GetEskRecord(Native.esk* a)
        => (NativeLayouts.Group01.NativeRecord008*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord008* GetEskRecordConst(Native.esk* a)
        => (NativeLayouts.Group01.NativeRecord008*)a;

    static internal unsafe Native.NullableBase* GetEskBase(Native.esk* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsl(Native.ResultEsl* a, Native.ehc* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group01.NativeRecord006* GetEsmRecord(Native.esm* a)
        => (NativeLayouts.Group01.NativeRecord006*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord006* GetEsmRecordConst(Native.esm* a)
        => (NativeLayouts.Group01.NativeRecord006*)a;

    static internal unsafe Native.NullableBase* GetEsmBase(Native.esm* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsn(Native.ResultEsn* a, Native.ehd* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord012* GetEsoRecord(Native.eso* a)
        => (NativeLayouts.Group01.NativeRecord012*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord012* GetEsoRecordConst(Native.eso* a)
        => (NativeLayouts.Group01.NativeRecord012*)a;

    static internal unsafe Native.NullableBase* GetEsoBase(Native.eso* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsp(Native.ResultEsp* a, Native.ehe* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group01.NativeRecord007* GetEsqRecord(Native.esq* a)
        => (NativeLayouts.Group01.NativeRecord007*)a;

    static internal unsafe NativeLayouts.Group01.NativeRecord007* GetEsqRecordConst(Native.esq* a)
        => (NativeLayouts.Group01.NativeRecord007*)a;

    static internal unsafe Native.NullableBase* GetEsqBase(Native.esq* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsr(Native.ResultEsr* a, Native.ehf* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    /// <summary>
    /// From here the layouts come from NativeLayouts.Group05, not Group01. Names that look alike in
    /// different groups are separate types. Casting an ess pointer to a Group01 record instead of
    /// Group05.NativeRecord031 would still compile, so the group prefix must be kept exactly as
    /// written.
    /// </summary>
    static internal unsafe NativeLayouts.Group05.NativeRecord031* GetEssRecord(Native.ess* a)
        => (NativeLayouts.Group05.NativeRecord031*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord031* GetEssRecordConst(Native.ess* a)
        => (NativeLayouts.Group05.NativeRecord031*)a;

    static internal unsafe Native.NullableBase* GetEssBase(Native.ess* a)
        => (Native.NullableBase*)a;

    /// <summary>
    /// There is no early return for a null _Ptr or a _Count of 0. This method always calls adbm
    /// with whatever it was given plus the constant 16.
    /// </summary>
    static internal unsafe void DeallocateEst(Native.ResultEst* a, Native.ehg* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group05.NativeRecord038* GetEsuRecord(Native.esu* a)
        => (NativeLayouts.Group05.NativeRecord038*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord038* GetEsuRecordConst(Native.esu* a)
        => (NativeLayouts.Group05.NativeRecord038*)a;

    static internal unsafe Native.NullableBase* GetEsuBase(Native.esu* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsv(Native.ResultEsv* a, Native.ehh* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group05.NativeRecord039* GetEswRecord(Native.esw* a)
        => (NativeLayouts.Group05.NativeRecord039*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord039* GetEswRecordConst(Native.esw* a)
        => (NativeLayouts.Group05.NativeRecord039*)a;

    static internal unsafe Native.NullableBase* GetEswBase(Native.esw* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsx(Native.ResultEsx* a, Native.ehi* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group05.NativeRecord036* GetEsyRecord(Native.esy* a)
        => (NativeLayouts.Group05.NativeRecord036*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord036* GetEsyRecordConst(Native.esy* a)
        => (NativeLayouts.Group05.NativeRecord036*)a;

    static internal unsafe Native.NullableBase* GetEsyBase(Native.esy* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEsz(Native.ResultEsz* a, Native.ehj* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group05.NativeRecord032* GetEtaRecord(Native.eta* a)
        => (NativeLayouts.Group05.NativeRecord032*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord032* GetEtaRecordConst(Native.eta* a)
        => (NativeLayouts.Group05.NativeRecord032*)a;

    static internal unsafe Native.NullableBase* GetEtaBase(Native.eta* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtb(Native.ResultEtb* a, Native.ehk* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group05.NativeRecord035* GetEtcRecord(Native.etc* a)
        => (NativeLayouts.Group05.NativeRecord035*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord035* GetEtcRecordConst(Native.etc* a)
        => (NativeLayouts.Group05.NativeRecord035*)a;

    static internal unsafe Native.NullableBase* GetEtcBase(Native.etc* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtd(Native.ResultEtd* a, Native.ehl* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group05.NativeRecord040* GetEteRecord(Native.ete* a)
        => (NativeLayouts.Group05.NativeRecord040*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord040* GetEteRecordConst(Native.ete* a)
        => (NativeLayouts.Group05.NativeRecord040*)a;

    static internal unsafe Native.NullableBase* GetEteBase(Native.ete* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtf(Native.ResultEtf* a, Native.ehm* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group05.NativeRecord034* GetEtgRecord(Native.etg* a)
        => (NativeLayouts.Group05.NativeRecord034*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord034* GetEtgRecordConst(Native.etg* a)
        => (NativeLayouts.Group05.NativeRecord034*)a;

    static internal unsafe Native.NullableBase* GetEtgBase(Native.etg* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEth(Native.ResultEth* a, Native.ehn* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group05.NativeRecord033* GetEtiRecord(Native.eti* a)
        => (NativeLayouts.Group05.NativeRecord033*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord033* GetEtiRecordConst(Native.eti* a)
        => (NativeLayouts.Group05.NativeRecord033*)a;

    static internal unsafe Native.NullableBase* GetEtiBase(Native.eti* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtj(Native.ResultEtj* a, Native.eho* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    static internal unsafe NativeLayouts.Group05.NativeRecord037* GetEtkRecord(Native.etk* a)
        => (NativeLayouts.Group05.NativeRecord037*)a;

    static internal unsafe NativeLayouts.Group05.NativeRecord037* GetEtkRecordConst(Native.etk* a)
        => (NativeLayouts.Group05.NativeRecord037*)a;

    static internal unsafe Native.NullableBase* GetEtkBase(Native.etk* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtl(Native.ResultEtl* a, Native.ehp* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    /// <summary>
    /// Group07 layouts start here. Its record numbers run 052, 047, 049, 051, 050, 048, 053 across
    /// etm to ety, so they follow neither numeric nor alphabetical order.
    /// </summary>
    static internal unsafe NativeLayouts.Group07.NativeRecord052* GetEtmRecord(Native.etm* a)
        => (NativeLayouts.Group07.NativeRecord052*)a;

    static internal unsafe NativeLayouts.Group07.NativeRecord052* GetEtmRecordConst(Native.etm* a)
        => (NativeLayouts.Group07.NativeRecord052*)a;

    static internal unsafe Native.NullableBase* GetEtmBase(Native.etm* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtn(Native.ResultEtn* a, Native.ehq* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group07.NativeRecord047* GetEtoRecord(Native.eto* a)
        => (NativeLayouts.Group07.NativeRecord047*)a;

    static internal unsafe NativeLayouts.Group07.NativeRecord047* GetEtoRecordConst(Native.eto* a)
        => (NativeLayouts.Group07.NativeRecord047*)a;

    static internal unsafe Native.NullableBase* GetEtoBase(Native.eto* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtp(Native.ResultEtp* a, Native.ehr* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group07.NativeRecord049* GetEtqRecord(Native.etq* a)
        => (NativeLayouts.Group07.NativeRecord049*)a;

    static internal unsafe NativeLayouts.Group07.NativeRecord049* GetEtqRecordConst(Native.etq* a)
        => (NativeLayouts.Group07.NativeRecord049*)a;

    static internal unsafe Native.NullableBase* GetEtqBase(Native.etq* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtr(Native.ResultEtr* a, Native.ehs* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group07.NativeRecord051* GetEtsRecord(Native.ets* a)
        => (NativeLayouts.Group07.NativeRecord051*)a;

    static internal unsafe NativeLayouts.Group07.NativeRecord051* GetEtsRecordConst(Native.ets* a)
        => (NativeLayouts.Group07.NativeRecord051*)a;

    static internal unsafe Native.NullableBase* GetEtsBase(Native.ets* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtt(Native.ResultEtt* a, Native.eht* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group07.NativeRecord050* GetEtuRecord(Native.etu* a)
        => (NativeLayouts.Group07.NativeRecord050*)a;

    static internal unsafe NativeLayouts.Group07.NativeRecord050* GetEtuRecordConst(Native.etu* a)
        => (NativeLayouts.Group07.NativeRecord050*)a;

    static internal unsafe Native.NullableBase* GetEtuBase(Native.etu* a)
        => (Native.NullableBase*)a;

    /// <summary>
    /// The first use of 32 as the third argument to adbm. The other methods in this Group07 stretch
    /// pass 24, so the value differs even among neighbouring handle types that share one layout
    /// group.
    /// </summary>
    static internal unsafe void DeallocateEtv(Native.ResultEtv* a, Native.ehu* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 32);

    static internal unsafe NativeLayouts.Group07.NativeRecord048* GetEtwRecord(Native.etw* a)
        => (NativeLayouts.Group07.NativeRecord048*)a;

    static internal unsafe NativeLayouts.Group07.NativeRecord048* GetEtwRecordConst(Native.etw* a)
        => (NativeLayouts.Group07.NativeRecord048*)a;

    static internal unsafe Native.NullableBase* GetEtwBase(Native.etw* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtx(Native.ResultEtx* a, Native.ehv* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group07.NativeRecord053* GetEtyRecord(Native.ety* a)
        => (NativeLayouts.Group07.NativeRecord053*)a;

    static internal unsafe NativeLayouts.Group07.NativeRecord053* GetEtyRecordConst(Native.ety* a)
        => (NativeLayouts.Group07.NativeRecord053*)a;

    static internal unsafe Native.NullableBase* GetEtyBase(Native.ety* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEtz(Native.ResultEtz* a, Native.ehw* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 32);

    /// <summary>
    /// After Group07 the groups are visited as 03, 02, 04, then 13 and 14. eua maps to
    /// Group03.NativeRecord023, the only Group03 layout in this file.
    /// </summary>
    static internal unsafe NativeLayouts.Group03.NativeRecord023* GetEuaRecord(Native.eua* a)
        => (NativeLayouts.Group03.NativeRecord023*)a;

    static internal unsafe NativeLayouts.Group03.NativeRecord023* GetEuaRecordConst(Native.eua* a)
        => (NativeLayouts.Group03.NativeRecord023*)a;

    static internal unsafe Native.NullableBase* GetEuaBase(Native.eua* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEub(Native.ResultEub* a, Native.ehx* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    /// <summary>
    /// euc maps to Group02.NativeRecord022, the only Group02 layout used here. AcceptDuf further
    /// down takes this exact type, so GetEucRecord's result can be passed to it directly.
    /// </summary>
    static internal unsafe NativeLayouts.Group02.NativeRecord022* GetEucRecord(Native.euc* a)
        => (NativeLayouts.Group02.NativeRecord022*)a;

    static internal unsafe NativeLayouts.Group02.NativeRecord022* GetEucRecordConst(Native.euc* a)
        => (NativeLayouts.Group02.NativeRecord022*)a;

    static internal unsafe Native.NullableBase* GetEucBase(Native.euc* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEud(Native.ResultEud* a, Native.ehy* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 16);

    /// <summary>
    /// Group04 layouts begin with eue mapping to NativeRecord028. The next seven handle types from
    /// eue to euq all resolve to Group04, with record numbers 028, 030, 029, 027, 024, 026 and 025.
    /// </summary>
    static internal unsafe NativeLayouts.Group04.NativeRecord028* GetEueRecord(Native.eue* a)
        => (NativeLayouts.Group04.NativeRecord028*)a;

    static internal unsafe NativeLayouts.Group04.NativeRecord028* GetEueRecordConst(Native.eue* a)
        => (NativeLayouts.Group04.NativeRecord028*)a;

    static internal unsafe Native.NullableBase* GetEueBase(Native.eue* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEuf(Native.ResultEuf* a, Native.ehz* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group04.NativeRecord030* GetEugRecord(Native.eug* a)
        => (NativeLayouts.Group04.NativeRecord030*)a;

    static internal unsafe NativeLayouts.Group04.NativeRecord030* GetEugRecordConst(Native.eug* a)
        => (NativeLayouts.Group04.NativeRecord030*)a;

    static internal unsafe Native.NullableBase* GetEugBase(Native.eug* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEuh(Native.ResultEuh* a, Native.eia* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group04.NativeRecord029* GetEuiRecord(Native.eui* a)
        => (NativeLayouts.Group04.NativeRecord029*)a;

    static internal unsafe NativeLayouts.Group04.NativeRecord029* GetEuiRecordConst(Native.eui* a)
        => (NativeLayouts.Group04.NativeRecord029*)a;

    static internal unsafe Native.NullableBase* GetEuiBase(Native.eui* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEuj(Native.ResultEuj* a, Native.eib* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group04.NativeRecord027* GetEukRecord(Native.euk* a)
        => (NativeLayouts.Group04.NativeRecord027*)a;

    static internal unsafe NativeLayouts.Group04.NativeRecord027* GetEukRecordConst(Native.euk* a)
        => (NativeLayouts.Group04.NativeRecord027*)a;

    static internal unsafe Native.NullableBase* GetEukBase(Native.euk* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEul(Native.ResultEul* a, Native.eic* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group04.NativeRecord024* GetEumRecord(Native.eum* a)
        => (NativeLayouts.Group04.NativeRecord024*)a;

    static internal unsafe NativeLayouts.Group04.NativeRecord024* GetEumRecordConst(Native.eum* a)
        => (NativeLayouts.Group04.NativeRecord024*)a;

    static internal unsafe Native.NullableBase* GetEumBase(Native.eum* a)
        => (Native.NullableBase*)a;

    /// <summary>
    /// The first use of 40 as the adbm constant. DeallocateEur, DeallocateEuz and DeallocateEvd
    /// pass 40 as well.
    /// </summary>
    static internal unsafe void DeallocateEun(Native.ResultEun* a, Native.eid* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 40);

    static internal unsafe NativeLayouts.Group04.NativeRecord026* GetEuoRecord(Native.euo* a)
        => (NativeLayouts.Group04.NativeRecord026*)a;

    static internal unsafe NativeLayouts.Group04.NativeRecord026* GetEuoRecordConst(Native.euo* a)
        => (NativeLayouts.Group04.NativeRecord026*)a;

    static internal unsafe Native.NullableBase* GetEuoBase(Native.euo* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEup(Native.ResultEup* a, Native.eie* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 24);

    static internal unsafe NativeLayouts.Group04.NativeRecord025* GetEuqRecord(Native.euq* a)
        => (NativeLayouts.Group04.NativeRecord025*)a;

    static internal unsafe NativeLayouts.Group04.NativeRecord025* GetEuqRecordConst(Native.euq* a)
        => (NativeLayouts.Group04.NativeRecord025*)a;

    static internal unsafe Native.NullableBase* GetEuqBase(Native.euq* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEur(Native.ResultEur* a, Native.eif* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 40);

    /// <summary>
    /// Group13 layouts start here with eus mapping to NativeRecord096. They are followed by
    /// NativeRecord095 for euu and NativeRecord097 for euw.
    /// </summary>
    static internal unsafe NativeLayouts.Group13.NativeRecord096* GetEusRecord(Native.eus* a)
        => (NativeLayouts.Group13.NativeRecord096*)a;

    static internal unsafe NativeLayouts.Group13.NativeRecord096* GetEusRecordConst(Native.eus* a)
        => (NativeLayouts.Group13.NativeRecord096*)a;

    static internal unsafe Native.NullableBase* GetEusBase(Native.eus* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEut(Native.ResultEut* a, Native.eig* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 32);

    static internal unsafe NativeLayouts.Group13.NativeRecord095* GetEuuRecord(Native.euu* a)
        => (NativeLayouts.Group13.NativeRecord095*)a;

    static internal unsafe NativeLayouts.Group13.NativeRecord095* GetEuuRecordConst(Native.euu* a)
        => (NativeLayouts.Group13.NativeRecord095*)a;

    static internal unsafe Native.NullableBase* GetEuuBase(Native.euu* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEuv(Native.ResultEuv* a, Native.eih* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 32);

    static internal unsafe NativeLayouts.Group13.NativeRecord097* GetEuwRecord(Native.euw* a)
        => (NativeLayouts.Group13.NativeRecord097*)a;

    static internal unsafe NativeLayouts.Group13.NativeRecord097* GetEuwRecordConst(Native.euw* a)
        => (NativeLayouts.Group13.NativeRecord097*)a;

    static internal unsafe Native.NullableBase* GetEuwBase(Native.euw* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEux(Native.ResultEux* a, Native.eii* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 32);

    /// <summary>
    /// Group14 covers the last three handle types: euy to NativeRecord099, eva to NativeRecord098
    /// and evc to NativeRecord100.
    /// </summary>
    static internal unsafe NativeLayouts.Group14.NativeRecord099* GetEuyRecord(Native.euy* a)
        => (NativeLayouts.Group14.NativeRecord099*)a;

    static internal unsafe NativeLayouts.Group14.NativeRecord099* GetEuyRecordConst(Native.euy* a)
        => (NativeLayouts.Group14.NativeRecord099*)a;

    static internal unsafe Native.NullableBase* GetEuyBase(Native.euy* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEuz(Native.ResultEuz* a, Native.eij* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 40);

    static internal unsafe NativeLayouts.Group14.NativeRecord098* GetEvaRecord(Native.eva* a)
        => (NativeLayouts.Group14.NativeRecord098*)a;

    static internal unsafe NativeLayouts.Group14.NativeRecord098* GetEvaRecordConst(Native.eva* a)
        => (NativeLayouts.Group14.NativeRecord098*)a;

    static internal unsafe Native.NullableBase* GetEvaBase(Native.eva* a)
        => (Native.NullableBase*)a;

    static internal unsafe void DeallocateEvb(Native.ResultEvb* a, Native.eik* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 32);

    static internal unsafe NativeLayouts.Group14.NativeRecord100* GetEvcRecord(Native.evc* a)
        => (NativeLayouts.Group14.NativeRecord100*)a;

    static internal unsafe NativeLayouts.Group14.NativeRecord100* GetEvcRecordConst(Native.evc* a)
        => (NativeLayouts.Group14.NativeRecord100*)a;

    static internal unsafe Native.NullableBase* GetEvcBase(Native.evc* a)
        => (Native.NullableBase*)a;

    /// <summary>
    /// The last Deallocate method in the file. It forwards the eil pointer and count with 40, the
    /// same constant DeallocateEuz uses.
    /// </summary>
    static internal unsafe void DeallocateEvd(Native.ResultEvd* a, Native.eil* _Ptr, ulong _Count)
        => adbm((void*)_Ptr, _Count, 40);

    /// <summary>
    /// Returns true whatever pointer it gets, including null, and never dereferences _Arg. The
    /// MarshalAs U1 attribute only matters when the method crosses an interop boundary, for example
    /// through a delegate called from native code. There the true result is sent as a single byte
    /// holding 1, not as a four-byte value. Its parameter type matches the result of GetEvcRecord.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDtu(NativeLayouts.Group14.NativeRecord100* _Arg)
        => true;

    /// <summary>
    /// Returns a itself, as an assignment operator returns its left side, so calls can be chained.
    /// The body copies no bytes from _Right into a, so the memory a addresses is unchanged after
    /// the call.
    /// </summary>
    static internal unsafe Native.emr* AssignEmr(Native.emr* a, Native.NullableBase* _Right)
        => a;

    /// <summary>
    /// Takes Group14.NativeRecord098, the type GetEvaRecord returns. The Accept methods run through
    /// the record types in reverse order of the getters above: Evc, Eva, Euy and so on back to Ety.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDtt(NativeLayouts.Group14.NativeRecord098* _Arg)
        => true;

    /// <summary>
    /// _Right is typed NullableBase*, so the result of any Get*Base method, such as GetEvaBase, can
    /// be passed to it without a cast. The return value is still just the emq pointer that came in.
    /// </summary>
    static internal unsafe Native.emq* AssignEmq(Native.emq* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDto(NativeLayouts.Group14.NativeRecord099* _Arg)
        => true;

    static internal unsafe Native.emp* AssignEmp(Native.emp* a, Native.NullableBase* _Right)
        => a;

    /// <summary>
    /// Accepts the Group13.NativeRecord097 pointer from GetEuwRecord. Like the other Accept methods
    /// it yields true without reading the record, so a caller that branches on the result will
    /// always take the accepting path.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDtx(NativeLayouts.Group13.NativeRecord097* _Arg)
        => true;

    static internal unsafe Native.emo* AssignEmo(Native.emo* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDtw(NativeLayouts.Group13.NativeRecord095* _Arg)
        => true;

    static internal unsafe Native.emn* AssignEmn(Native.emn* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDtv(NativeLayouts.Group13.NativeRecord096* _Arg)
        => true;

    static internal unsafe Native.emm* AssignEmm(Native.emm* a, Native.NullableBase* _Right)
        => a;

    /// <summary>
    /// The method names do not track record numbers: AcceptDua takes NativeRecord025 while
    /// AcceptDtz, just below, takes NativeRecord026. Match callers by parameter type, not by the
    /// letters in the name.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDua(NativeLayouts.Group04.NativeRecord025* _Arg)
        => true;

    static internal unsafe Native.eml* AssignEml(Native.eml* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDtz(NativeLayouts.Group04.NativeRecord026* _Arg)
        => true;

    static internal unsafe Native.emk* AssignEmk(Native.emk* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDty(NativeLayouts.Group04.NativeRecord024* _Arg)
        => true;

    static internal unsafe Native.emj* AssignEmj(Native.emj* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDub(NativeLayouts.Group04.NativeRecord027* _Arg)
        => true;

    /// <summary>
    /// The only Assign method whose first parameter is StdEmiIterator rather than a lowercase
    /// handle type. It still just returns that iterator pointer unchanged.
    /// </summary>
    static internal unsafe Native.StdEmiIterator* AssignEmi(Native.StdEmiIterator* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDuc(NativeLayouts.Group04.NativeRecord029* _Arg)
        => true;

    static internal unsafe Native.emh* AssignEmh(Native.emh* a, Native.NullableBase* _Right)
        => a;

    /// <summary>
    /// Takes Group04.NativeRecord030, produced by GetEugRecord. Passing null compiles and still
    /// returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDud(NativeLayouts.Group04.NativeRecord030* _Arg)
        => true;

    static internal unsafe Native.emg* AssignEmg(Native.emg* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDue(NativeLayouts.Group04.NativeRecord028* _Arg)
        => true;

    static internal unsafe Native.emf* AssignEmf(Native.emf* a, Native.NullableBase* _Right)
        => a;

    /// <summary>
    /// Takes Group02.NativeRecord022, the record type from GetEucRecord. With AcceptDug below, it
    /// covers the two groups that have a single layout each in this file.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDuf(NativeLayouts.Group02.NativeRecord022* _Arg)
        => true;

    static internal unsafe Native.eme* AssignEme(Native.eme* a, Native.NullableBase* _Right)
        => a;

    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDug(NativeLayouts.Group03.NativeRecord023* _Arg)
        => true;

    static internal unsafe Native.emd* AssignEmd(Native.emd* a, Native.NullableBase* _Right)
        => a;

    /// <summary>
    /// The last Accept method. It takes Group07.NativeRecord053, the type GetEtyRecord returns,
    /// which makes it the only Accept method here for a Group07 record.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal unsafe bool AcceptDuj(NativeLayouts.Group07.NativeRecord053* _Arg)
        => true;

    /// <summary>
    /// The last of the Assign methods, which run from emr down to emc. Like the rest it returns the
    /// emc pointer it received, without touching the memory at either address.
    /// </summary>
    static internal unsafe Native.emc* AssignEmc(Native.emc* a, Native.NullableBase* _Right)
        => a;
}
