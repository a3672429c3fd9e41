/*
 * Passes native record, iterator and PackedVectorSet pointers on to Init, UpdateHatch and
 * ResizeGroup routines through thin unsafe static adapters. Forward methods return the pointer
 * they get, ToBase methods reinterpret an iterator address as a NullableBase pointer, and Apply,
 * Update and Resize methods hand a record pointer plus vector-set and HotPoint arguments to one
 * matching routine. Some adapters dereference their pointers before that call and others pass the
 * addresses on untouched, and this sets which pointers must be valid on entry. None of these
 * members reads or writes a field of Module1, so the only data they share is what callers reach
 * through the pointers they pass.
 */
using Kernel;
using Layouts;
using Native;
using NativeLayouts.Group01;
using NativeLayouts.Group02;
using NativeLayouts.Group03;
using NativeLayouts.Group04;
using NativeLayouts.Group05;
using NativeLayouts.Group06;
using NativeLayouts.Group07;
using NativeLayouts.Group09;
using NativeLayouts.Group10;
using NativeLayouts.Group13;
using NativeLayouts.Group14;

partial class Module1
{
    /// <summary>
    /// Returns iterator exactly as received without reading through it, so a null or dangling
    /// address comes back out unchanged; every Forward...Pointer method below that takes an
    /// iterator and a _Right parameter returns its first argument the same way.
    /// </summary>
    internal unsafe static StdEmiIterator* ForwardEmiPointer(StdEmiIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    /// <summary>
    /// Identity over a NativeRecord027 address: nothing is dereferenced, so the record need not
    /// hold valid data yet when this is called.
    /// </summary>
    internal unsafe static NativeRecord027* ForwardDubPointer(NativeRecord027* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Hands the record and the three PackedVectorSet pointers to InitDub in the same order; none
    /// is dereferenced here, so any null handling is left to InitDub. ApplyDubTripleArg further
    /// down makes the identical InitDub call with a signature that has no ExecutionContext.
    /// </summary>
    internal unsafe static void ApplyDubTriple(ExecutionContext context, NativeRecord027* target, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
    {
        InitDub(target, first, second, third);
    }
    /// <summary>
    /// Like ForwardEmiPointer, the result is null exactly when iterator is null; _Right plays no
    /// part in what is returned.
    /// </summary>
    internal unsafe static StdEmjIterator* ForwardEmjPointer(StdEmjIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    /// <summary>
    /// Returns _Val as is; the NativeRecord024 it points to is neither read nor written.
    /// </summary>
    internal unsafe static NativeRecord024* ForwardDtyPointer(NativeRecord024* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Hands target and point to InitDty unchanged; ApplyDtyPointArg makes the same call, so how a
    /// NativeRecord024 is set up from a HotPoint is decided in InitDty, not in either wrapper.
    /// </summary>
    internal unsafe static void ApplyDtyPoint(ExecutionContext context, NativeRecord024* target, HotPoint* point)
    {
        InitDty(target, point);
    }
    internal unsafe static StdEmkIterator* ForwardEmkPointer(StdEmkIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    /// <summary>
    /// Identity over a NativeRecord026 address; no Apply helper for this record appears in this
    /// set, only the forwarders.
    /// </summary>
    internal unsafe static NativeRecord026* ForwardDtzPointer(NativeRecord026* _Val)
    {
        return _Val;
    }
    internal unsafe static StdEmlIterator* ForwardEmlPointer(StdEmlIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    internal unsafe static NativeRecord025* ForwardDuaPointer(NativeRecord025* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Dereferences vectors before the call, so InitDua is given the set itself rather than its
    /// address, while point goes on as an address; vectors must therefore be non-null and point at
    /// a valid PackedVectorSet on entry, or the failure happens in this method before InitDua runs.
    /// </summary>
    internal unsafe static void ApplyDuaVectorPoint(ExecutionContext context, NativeRecord025* target, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDua(target, *vectors, point);
    }
    internal unsafe static StdEmmIterator* ForwardEmmPointer(StdEmmIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    /// <summary>
    /// Returns _Val untouched; ForwardDtvArg further down does the same for NativeRecord096.
    /// </summary>
    internal unsafe static NativeRecord096* ForwardDtvPointer(NativeRecord096* _Val)
    {
        return _Val;
    }
    internal unsafe static StdEmnIterator* ForwardEmnPointer(StdEmnIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    internal unsafe static NativeRecord095* ForwardDtwPointer(NativeRecord095* _Val)
    {
        return _Val;
    }
    internal unsafe static StdEmoIterator* ForwardEmoPointer(StdEmoIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    internal unsafe static NativeRecord097* ForwardDtxPointer(NativeRecord097* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Same shape as ApplyDuaVectorPoint for NativeRecord097 and InitDtx: the read of *vectors is
    /// the only memory access this method makes itself.
    /// </summary>
    internal unsafe static void ApplyDtxVectorPoint(ExecutionContext context, NativeRecord097* target, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDtx(target, *vectors, point);
    }
    internal unsafe static StdEmpIterator* ForwardEmpPointer(StdEmpIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    internal unsafe static NativeRecord099* ForwardDtoPointer(NativeRecord099* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Forwards target and point unchanged to InitDto; neither pointer is checked here, so a null
    /// reaches InitDto as null.
    /// </summary>
    internal unsafe static void ApplyDtoPoint(ExecutionContext context, NativeRecord099* target, HotPoint* point)
    {
        InitDto(target, point);
    }
    internal unsafe static StdEmqIterator* ForwardEmqPointer(StdEmqIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    /// <summary>
    /// Identity over a NativeRecord098 address; ForwardDttArg below mirrors it.
    /// </summary>
    internal unsafe static NativeRecord098* ForwardDttPointer(NativeRecord098* _Val)
    {
        return _Val;
    }
    internal unsafe static StdEmrIterator* ForwardEmrPointer(StdEmrIterator* iterator, NullableBase* _Right)
    {
        return iterator;
    }
    internal unsafe static NativeRecord100* ForwardDtuPointer(NativeRecord100* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// InitDtu receives the dereferenced vector set and the HotPoint address;
    /// ApplyDtuVectorPointArg further down makes the same call with _Obj in place of target.
    /// </summary>
    internal unsafe static void ApplyDtuVectorPoint(ExecutionContext context, NativeRecord100* target, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDtu(target, *vectors, point);
    }
    /// <summary>
    /// The cast only reinterprets the address: the returned NullableBase pointer has the same
    /// numeric value as iterator, no field is read, and a null iterator gives a null result. Every
    /// ...ToBase method from here through EvcToBase follows this rule for its own iterator type, so
    /// code that reads through the result relies on that iterator's memory starting with what
    /// NullableBase expects.
    /// </summary>
    internal unsafe static NullableBase* EmsToBase(StdEmsIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EmuToBase(StdEmuIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EmwToBase(StdEmwIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EmyToBase(StdEmyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnaToBase(StdEnaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EncToBase(StdEncIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EneToBase(StdEneIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EngToBase(StdEngIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EniToBase(StdEniIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnkToBase(StdEnkIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    /// <summary>
    /// As with EmsToBase, the address passes through unchanged; the NullableBase pointer produced
    /// has the type that the _Right parameters of the Forward...Pointer methods above accept.
    /// </summary>
    internal unsafe static NullableBase* EnmToBase(StdEnmIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnoToBase(StdEnoIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnqToBase(StdEnqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnsToBase(StdEnsIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnuToBase(StdEnuIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnwToBase(StdEnwIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EnyToBase(StdEnyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EoaToBase(StdEoaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EocToBase(StdEocIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EoeToBase(StdEoeIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EogToBase(StdEogIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EoiToBase(StdEoiIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EokToBase(StdEokIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EomToBase(StdEomIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EooToBase(StdEooIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EoqToBase(StdEoqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EosToBase(StdEosIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EouToBase(StdEouIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EowToBase(StdEowIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EoyToBase(StdEoyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpaToBase(StdEpaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    /// <summary>
    /// Pointer-to-pointer cast with no runtime check; if StdEpcIterator's layout changes, this
    /// still compiles and returns the same address.
    /// </summary>
    internal unsafe static NullableBase* EpcToBase(StdEpcIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpeToBase(StdEpeIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpgToBase(StdEpgIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpiToBase(StdEpiIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpkToBase(StdEpkIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpmToBase(StdEpmIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpoToBase(StdEpoIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpqToBase(StdEpqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpsToBase(StdEpsIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpuToBase(StdEpuIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpwToBase(StdEpwIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EpyToBase(StdEpyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqaToBase(StdEqaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqcToBase(StdEqcIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqeToBase(StdEqeIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqgToBase(StdEqgIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqiToBase(StdEqiIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqkToBase(StdEqkIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqmToBase(StdEqmIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqoToBase(StdEqoIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqqToBase(StdEqqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqsToBase(StdEqsIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EquToBase(StdEquIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqwToBase(StdEqwIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EqyToBase(StdEqyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EraToBase(StdEraIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    /// <summary>
    /// Same reinterpretation as the other ToBase methods; because nothing is dereferenced, calling
    /// it on an iterator that has not been set up is harmless until the result is used.
    /// </summary>
    internal unsafe static NullableBase* ErcToBase(StdErcIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EreToBase(StdEreIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* ErgToBase(StdErgIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EriToBase(StdEriIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* ErkToBase(StdErkIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* ErmToBase(StdErmIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EroToBase(StdEroIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* ErqToBase(StdErqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* ErsToBase(StdErsIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EruToBase(StdEruIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* ErwToBase(StdErwIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EryToBase(StdEryIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsaToBase(StdEsaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EscToBase(StdEscIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EseToBase(StdEseIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsgToBase(StdEsgIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsiToBase(StdEsiIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EskToBase(StdEskIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsmToBase(StdEsmIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsoToBase(StdEsoIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsqToBase(StdEsqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EssToBase(StdEssIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsuToBase(StdEsuIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EswToBase(StdEswIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EsyToBase(StdEsyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtaToBase(StdEtaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    /// <summary>
    /// Returns the StdEtcIterator address typed as NullableBase; the object is neither copied nor
    /// moved.
    /// </summary>
    internal unsafe static NullableBase* EtcToBase(StdEtcIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EteToBase(StdEteIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtgToBase(StdEtgIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtiToBase(StdEtiIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtkToBase(StdEtkIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtmToBase(StdEtmIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtoToBase(StdEtoIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtqToBase(StdEtqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtsToBase(StdEtsIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtuToBase(StdEtuIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtwToBase(StdEtwIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EtyToBase(StdEtyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EuaToBase(StdEuaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EucToBase(StdEucIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EueToBase(StdEueIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EugToBase(StdEugIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EuiToBase(StdEuiIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EukToBase(StdEukIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EumToBase(StdEumIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EuoToBase(StdEuoIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EuqToBase(StdEuqIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EusToBase(StdEusIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EuuToBase(StdEuuIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EuwToBase(StdEuwIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EuyToBase(StdEuyIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    internal unsafe static NullableBase* EvaToBase(StdEvaIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    /// <summary>
    /// Last ToBase cast in this set, with the same zero-cost address reinterpretation as the rest.
    /// </summary>
    internal unsafe static NullableBase* EvcToBase(StdEvcIterator* iterator)
    {
        return (NullableBase*)iterator;
    }
    /// <summary>
    /// Returns _Arg unchanged; the ...Arg forwarders from here on include the record types that
    /// also have ...Pointer forwarders above, such as NativeRecord100 here, and are paired with
    /// Apply helpers that take no ExecutionContext.
    /// </summary>
    internal unsafe static NativeRecord100* ForwardDtuArg(NativeRecord100* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Makes the same InitDtu call as ApplyDtuVectorPoint, with _Obj in place of target; vectors is
    /// dereferenced here, so it must be non-null on entry.
    /// </summary>
    internal unsafe static void ApplyDtuVectorPointArg(NativeRecord100* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDtu(_Obj, *vectors, point);
    }
    /// <summary>
    /// Identity over a NativeRecord098 address, matching ForwardDttPointer.
    /// </summary>
    internal unsafe static NativeRecord098* ForwardDttArg(NativeRecord098* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord099* ForwardDtoArg(NativeRecord099* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same InitDto call as ApplyDtoPoint; both pointers go through unchecked.
    /// </summary>
    internal unsafe static void ApplyDtoPointArg(NativeRecord099* _Obj, HotPoint* point)
    {
        InitDto(_Obj, point);
    }
    internal unsafe static NativeRecord097* ForwardDtxArg(NativeRecord097* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Dereferences vectors and passes the set with _Obj and point to InitDtx, just as
    /// ApplyDtxVectorPoint does with target.
    /// </summary>
    internal unsafe static void ApplyDtxVectorPointArg(NativeRecord097* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDtx(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord095* ForwardDtwArg(NativeRecord095* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord096* ForwardDtvArg(NativeRecord096* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord025* ForwardDuaArg(NativeRecord025* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// InitDua is given *vectors, so a change to the PackedVectorSet at vectors after this call
    /// returns is not seen through this argument only if InitDua does not keep a reference to it;
    /// this method itself keeps nothing.
    /// </summary>
    internal unsafe static void ApplyDuaVectorPointArg(NativeRecord025* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDua(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord026* ForwardDtzArg(NativeRecord026* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord024* ForwardDtyArg(NativeRecord024* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Arg counterpart of ApplyDtyPoint: _Obj and point reach InitDty in that order, unmodified.
    /// </summary>
    internal unsafe static void ApplyDtyPointArg(NativeRecord024* _Obj, HotPoint* point)
    {
        InitDty(_Obj, point);
    }
    internal unsafe static NativeRecord027* ForwardDubArg(NativeRecord027* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Three vector-set addresses go to InitDub in the order given; swapping any two changes which
    /// set InitDub sees in each position, and nothing here checks them.
    /// </summary>
    internal unsafe static void ApplyDubTripleArg(NativeRecord027* _Obj, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
    {
        InitDub(_Obj, first, second, third);
    }
    internal unsafe static NativeRecord029* ForwardDucArg(NativeRecord029* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// InitDuc receives both PackedVectorSet pointers as addresses, first then second, with no
    /// dereference in this method.
    /// </summary>
    internal unsafe static void ApplyDucPairArg(NativeRecord029* _Obj, PackedVectorSet* first, PackedVectorSet* second)
    {
        InitDuc(_Obj, first, second);
    }
    internal unsafe static NativeRecord030* ForwardDudArg(NativeRecord030* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Triple variant for NativeRecord030: the record and three vector-set addresses reach InitDud
    /// exactly as passed.
    /// </summary>
    internal unsafe static void ApplyDudTripleArg(NativeRecord030* _Obj, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
    {
        InitDud(_Obj, first, second, third);
    }
    internal unsafe static NativeRecord028* ForwardDueArg(NativeRecord028* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Pair variant for NativeRecord028; as with ApplyDucPairArg, neither vector pointer is read
    /// here.
    /// </summary>
    internal unsafe static void ApplyDuePairArg(NativeRecord028* _Obj, PackedVectorSet* first, PackedVectorSet* second)
    {
        InitDue(_Obj, first, second);
    }
    internal unsafe static NativeRecord022* ForwardDufArg(NativeRecord022* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Reads the first eight bytes at _Obj as a 64-bit integer and passes that value, not the
    /// record pointer, to UpdateHatch. _Obj must be non-null with at least eight readable bytes,
    /// since the read happens here; for example, a record whose leading long holds 42 results in
    /// UpdateHatch(42).
    /// </summary>
    internal unsafe static void UpdateDufHatch(NativeRecord022* _Obj, HotPoint* point)
    {
        UpdateHatch(*(long*)_Obj);
    }
    internal unsafe static NativeRecord023* ForwardDugArg(NativeRecord023* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same leading eight-byte read as UpdateDufHatch but on a NativeRecord023; two records
    /// starting with the same 64-bit value produce identical UpdateHatch calls, whatever their
    /// remaining fields hold.
    /// </summary>
    internal unsafe static void UpdateDugHatch(NativeRecord023* _Obj, HotPoint* point)
    {
        UpdateHatch(*(long*)_Obj);
    }
    internal unsafe static NativeRecord053* ForwardDujArg(NativeRecord053* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Dereferences vectors for InitDuj; this and the later Apply helpers without an Arg suffix
    /// still take no ExecutionContext.
    /// </summary>
    internal unsafe static void ApplyDujVectorPoint(NativeRecord053* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDuj(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord048* ForwardDuiArg(NativeRecord048* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord050* ForwardDuhArg(NativeRecord050* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// _Obj and point reach InitDuh unchanged; no vector set is involved for this record.
    /// </summary>
    internal unsafe static void ApplyDuhPoint(NativeRecord050* _Obj, HotPoint* point)
    {
        InitDuh(_Obj, point);
    }
    internal unsafe static NativeRecord051* ForwardDukArg(NativeRecord051* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Passes the three vector-set addresses to InitDuk without reading them, so all three may be
    /// null as far as this method is concerned.
    /// </summary>
    internal unsafe static void ApplyDukTriple(NativeRecord051* _Obj, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
    {
        InitDuk(_Obj, first, second, third);
    }
    internal unsafe static NativeRecord049* ForwardDulArg(NativeRecord049* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Pair helper for NativeRecord049: InitDul gets first and second as addresses in that order.
    /// </summary>
    internal unsafe static void ApplyDulPair(NativeRecord049* _Obj, PackedVectorSet* first, PackedVectorSet* second)
    {
        InitDul(_Obj, first, second);
    }
    internal unsafe static NativeRecord047* ForwardDumArg(NativeRecord047* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Triple helper for NativeRecord047; order of first, second and third is preserved into
    /// InitDum.
    /// </summary>
    internal unsafe static void ApplyDumTriple(NativeRecord047* _Obj, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
    {
        InitDum(_Obj, first, second, third);
    }
    internal unsafe static NativeRecord052* ForwardDunArg(NativeRecord052* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// InitDun receives the record and both vector-set pointers exactly as passed.
    /// </summary>
    internal unsafe static void ApplyDunPair(NativeRecord052* _Obj, PackedVectorSet* first, PackedVectorSet* second)
    {
        InitDun(_Obj, first, second);
    }
    internal unsafe static NativeRecord037* ForwardDupArg(NativeRecord037* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// The set at vectors is read here and handed by value to InitDup alongside the record and
    /// HotPoint addresses.
    /// </summary>
    internal unsafe static void ApplyDupVectorPoint(NativeRecord037* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDup(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord033* ForwardDuoArg(NativeRecord033* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord034* ForwardDuqArg(NativeRecord034* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord040* ForwardDurArg(NativeRecord040* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord035* ForwardDutArg(NativeRecord035* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same dereference-then-forward pattern for InitDut; a null vectors fails here, not in
    /// InitDut.
    /// </summary>
    internal unsafe static void ApplyDutVectorPoint(NativeRecord035* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDut(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord032* ForwardDusArg(NativeRecord032* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord036* ForwardDuuArg(NativeRecord036* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord039* ForwardDuvArg(NativeRecord039* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord038* ForwardDuxArg(NativeRecord038* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// InitDux gets the dereferenced vector set; point is forwarded as an address.
    /// </summary>
    internal unsafe static void ApplyDuxVectorPoint(NativeRecord038* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDux(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord031* ForwardDuwArg(NativeRecord031* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Passes result as an address to InitDuw and returns that same address, so callers can use the
    /// return value in place of result while the storage it names stays theirs. A null result is
    /// neither checked nor replaced.
    /// </summary>
    internal unsafe static PackedVectorSet* ApplyDuwVectorPointResult(PackedVectorSet* result, NativeRecord031* _Obj, HotPoint* point)
    {
        // Argument order is record, result, point, whereas this method's own parameter list puts
        // result first.
        InitDuw(_Obj, result, point);
        return result;
    }
    internal unsafe static NativeRecord007* ForwardDvaArg(NativeRecord007* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Dereferences vectors for InitDva; _Obj and point go through unchanged.
    /// </summary>
    internal unsafe static void ApplyDvaVectorPoint(NativeRecord007* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDva(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord012* ForwardDuzArg(NativeRecord012* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord006* ForwardDuyArg(NativeRecord006* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord008* ForwardDvbArg(NativeRecord008* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord019* ForwardDvcArg(NativeRecord019* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord010* ForwardDvfArg(NativeRecord010* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvfVectorPoint(NativeRecord010* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // InitDvf is given the vector set read from vectors together with the record and HotPoint
        // addresses.
        InitDvf(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord018* ForwardDveArg(NativeRecord018* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Identity over an AnimationPointerH address; nothing is read through it.
    /// </summary>
    internal unsafe static AnimationPointerH* ForwardDvdArg(AnimationPointerH* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord020* ForwardDvgArg(NativeRecord020* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord003* ForwardDvhArg(NativeRecord003* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvhPair(NativeRecord003* _Obj, PackedVectorSet* first, PackedVectorSet* second)
    {
        // Pair helper: InitDvh gets both vector-set pointers as addresses, first before second.
        InitDvh(_Obj, first, second);
    }
    internal unsafe static NativeRecord013* ForwardDvkArg(NativeRecord013* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvkVectorPoint(NativeRecord013* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Reads *vectors here and passes it to InitDvk; vectors must be valid on entry.
        InitDvk(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord009* ForwardDvjArg(NativeRecord009* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord004* ForwardDviArg(NativeRecord004* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the AnimationPointerN address unchanged.
    /// </summary>
    internal unsafe static AnimationPointerN* ForwardDvlArg(AnimationPointerN* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord015* ForwardDvmArg(NativeRecord015* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvmPair(NativeRecord015* _Obj, PackedVectorSet* first, PackedVectorSet* second)
    {
        // InitDvm receives first and second as addresses, not dereferenced here.
        InitDvm(_Obj, first, second);
    }
    internal unsafe static NativeRecord014* ForwardDvpArg(NativeRecord014* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvpVectorPoint(NativeRecord014* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Dereference-then-forward for InitDvp, like the other VectorPoint helpers except
        // ApplyDwcVectorPoint.
        InitDvp(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord002* ForwardDvoArg(NativeRecord002* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord001* ForwardDvnArg(NativeRecord001* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord021* ForwardDvqArg(NativeRecord021* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord017* ForwardDvrArg(NativeRecord017* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvrPair(NativeRecord017* _Obj, PackedVectorSet* first, PackedVectorSet* second)
    {
        // Pair helper for NativeRecord017; InitDvr sees the two vector-set addresses in the given
        // order.
        InitDvr(_Obj, first, second);
    }
    internal unsafe static NativeRecord011* ForwardDvuArg(NativeRecord011* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvuVectorPoint(NativeRecord011* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // InitDvu gets the set read from vectors plus the record and point addresses.
        InitDvu(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord016* ForwardDvtArg(NativeRecord016* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord005* ForwardDvsArg(NativeRecord005* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns _Arg unchanged; nothing is read through it.
    /// </summary>
    internal unsafe static k.Core4.ProbeDvx* ForwardDvxArg(k.Core4.ProbeDvx* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvxVectorPoint(k.Core4.ProbeDvx* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Reads *vectors and forwards it with _Obj and point to InitDvx.
        InitDvx(_Obj, *vectors, point);
    }
    internal unsafe static k.Core4.ProbeDvw* ForwardDvwArg(k.Core4.ProbeDvw* _Arg)
    {
        return _Arg;
    }
    internal unsafe static k.Core4.ProbeDvv* ForwardDvvArg(k.Core4.ProbeDvv* _Arg)
    {
        return _Arg;
    }
    internal unsafe static k.Core4.ProbeDvy* ForwardDvyArg(k.Core4.ProbeDvy* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDvyTriple(k.Core4.ProbeDvy* _Obj, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
    {
        // Three vector-set addresses go to InitDvy untouched and in order.
        InitDvy(_Obj, first, second, third);
    }
    internal unsafe static k.Core4.ProbeDvz* ForwardDvzArg(k.Core4.ProbeDvz* _Arg)
    {
        return _Arg;
    }
    internal unsafe static k.Core4.ProbeDwc* ForwardDwcArg(k.Core4.ProbeDwc* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Unlike the other Apply methods whose names end in VectorPoint, this one passes vectors to
    /// InitDwc as the address itself instead of dereferencing it, so the set is not read in this
    /// method and a null vectors reaches InitDwc unchanged.
    /// </summary>
    internal unsafe static void ApplyDwcVectorPoint(k.Core4.ProbeDwc* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        InitDwc(_Obj, vectors, point);
    }
    internal unsafe static k.Core4.ProbeDwb* ForwardDwbArg(k.Core4.ProbeDwb* _Arg)
    {
        return _Arg;
    }
    internal unsafe static k.Core4.ProbeDwa* ForwardDwaArg(k.Core4.ProbeDwa* _Arg)
    {
        return _Arg;
    }
    internal unsafe static k.Core4.ProbeDwd* ForwardDwdArg(k.Core4.ProbeDwd* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord041* ForwardDwgArg(NativeRecord041* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwgVectorPoint(NativeRecord041* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Dereferences vectors for InitDwg; a change here to pass the address instead would need
        // InitDwg's parameter to change too.
        InitDwg(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord045* ForwardDwfArg(NativeRecord045* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord046* ForwardDweArg(NativeRecord046* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwePoint(NativeRecord046* _Obj, HotPoint* point)
    {
        // _Obj and point go straight to InitDwe with no other work.
        InitDwe(_Obj, point);
    }
    internal unsafe static NativeRecord042* ForwardDwjArg(NativeRecord042* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwjVectorPoint(NativeRecord042* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // InitDwj gets the set read from vectors with the record and HotPoint addresses.
        InitDwj(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord043* ForwardDwiArg(NativeRecord043* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord044* ForwardDwhArg(NativeRecord044* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwhPoint(NativeRecord044* _Obj, HotPoint* point)
    {
        // Point-only helper: InitDwh receives _Obj and point unchanged.
        InitDwh(_Obj, point);
    }
    internal unsafe static NativeRecord063* ForwardDwmArg(NativeRecord063* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwmVectorPoint(NativeRecord063* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Reads the vector set and forwards it to InitDwm with the two addresses.
        InitDwm(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord059* ForwardDwlArg(NativeRecord059* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord062* ForwardDwkArg(NativeRecord062* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwkPoint(NativeRecord062* _Obj, HotPoint* point)
    {
        // InitDwk gets the record and point addresses exactly as passed.
        InitDwk(_Obj, point);
    }
    internal unsafe static NativeRecord066* ForwardDwpArg(NativeRecord066* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwpVectorPoint(NativeRecord066* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Dereference-then-forward for InitDwp; vectors must be non-null on entry.
        InitDwp(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord058* ForwardDwoArg(NativeRecord058* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord055* ForwardDwnArg(NativeRecord055* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwnPoint(NativeRecord055* _Obj, HotPoint* point)
    {
        // Forwards _Obj and point to InitDwn without checks.
        InitDwn(_Obj, point);
    }
    internal unsafe static NativeRecord060* ForwardDwsArg(NativeRecord060* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwsVectorPoint(NativeRecord060* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // InitDws is given *vectors together with the record and HotPoint addresses.
        InitDws(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord061* ForwardDwrArg(NativeRecord061* _Arg)
    {
        return _Arg;
    }
    internal unsafe static NativeRecord065* ForwardDwqArg(NativeRecord065* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwqPoint(NativeRecord065* _Obj, HotPoint* point)
    {
        // Point-only helper for NativeRecord065, forwarding both addresses to InitDwq.
        InitDwq(_Obj, point);
    }
    internal unsafe static NativeRecord056* ForwardDwvArg(NativeRecord056* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwvVectorPoint(NativeRecord056* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Reads the set at vectors and hands it to InitDwv.
        InitDwv(_Obj, *vectors, point);
    }
    internal unsafe static NativeRecord064* ForwardDwuArg(NativeRecord064* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same shape as ApplyDuwVectorPointResult: result goes to InitDwu as an address in the middle
    /// position, and that same address is returned.
    /// </summary>
    internal unsafe static PackedVectorSet* ApplyDwuVectorPointResult(PackedVectorSet* result, NativeRecord064* _Obj, HotPoint* point)
    {
        InitDwu(_Obj, result, point);
        return result;
    }
    internal unsafe static NativeRecord057* ForwardDwtArg(NativeRecord057* _Arg)
    {
        return _Arg;
    }
    internal unsafe static void ApplyDwtPoint(NativeRecord057* _Obj, HotPoint* point)
    {
        // Forwards the record and point addresses to InitDwt unchanged.
        InitDwt(_Obj, point);
    }
    internal unsafe static NativeRecord073* ForwardDwxArg(NativeRecord073* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies the vector set into a local, reads the record's leading 64-bit value, and calls
    /// ResizeGroup with those plus the literal arguments 0 and 2. Because ResizeGroup gets the
    /// local copy, nothing it does through that argument can reach the caller's set at vectors.
    /// </summary>
    internal unsafe static void ResizeDwxGroupTwo(NativeRecord073* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        // Struct assignment takes a snapshot of *vectors; it also dereferences vectors, so a null
        // pointer fails here before _Obj is read.
        PackedVectorSet copy = *vectors;
        // Only the leading long of the record reaches ResizeGroup; a record starting with 7 yields
        // ResizeGroup(7, copy, 0, 2).
        ResizeGroup(*(long*)_Obj, copy, 0, 2);
    }
    internal unsafe static NativeRecord070* ForwardDwwArg(NativeRecord070* _Arg)
    {
        return _Arg;
    }
    internal unsafe static PackedVectorSet* ApplyDwwVectorPointResult(PackedVectorSet* result, NativeRecord070* _Obj, HotPoint* point)
    {
        // Passes result to InitDww between _Obj and point and returns the same address the caller
        // supplied.
        InitDww(_Obj, result, point);
        return result;
    }
    internal unsafe static NativeRecord072* ForwardDwzArg(NativeRecord072* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same steps as ResizeDwxGroupTwo on a NativeRecord072, differing only in the literal
    /// arguments, 1 and 3 here against 0 and 2 there.
    /// </summary>
    internal unsafe static void ResizeDwzGroupThree(NativeRecord072* _Obj, PackedVectorSet* vectors, HotPoint* point)
    {
        PackedVectorSet copy = *vectors;
        // With a record whose leading long is 7, this calls ResizeGroup(7, copy, 1, 3); the copy
        // again keeps the caller's set out of reach of this argument.
        ResizeGroup(*(long*)_Obj, copy, 1, 3);
    }
    /// <summary>
    /// Returns _Arg unchanged, like the other ...Arg forwarders; the NativeRecord069 it points to
    /// is not read.
    /// </summary>
    internal unsafe static NativeRecord069* ForwardDwyArg(NativeRecord069* _Arg)
    {
        return _Arg;
    }
}
