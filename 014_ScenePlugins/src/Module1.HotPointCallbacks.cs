/*
 * Holds static unsafe callbacks that hand native hot-point records on to helper routines. Most
 * record types get a pair of relays next to them: ForwardOperandN returns its first pointer and
 * ignores the NullableBase argument, and ForwardPointerN returns its argument unchanged. Handlers
 * come in a few shapes. Transform handlers pass state, a caller-owned result buffer and the hot
 * point to a helper and return that same buffer. Action handlers pass state with a dereferenced
 * vector set, raw vector pointers or the hot point alone. Rotate, resize and hatch steps read the
 * first eight bytes of the state record as a long. Nothing is stored between calls, so the caller
 * must keep each pointer valid for the length of one call.
 */
using Layouts;
using Native;

internal partial class Module1
{
	/// <summary>
	/// Hands the caller's result buffer to aiuv and returns that same pointer, so the output lives
	/// only in storage the caller supplied. The tag argument is never read. A null result is not
	/// checked here and goes to aiuv as it is.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform1(PackedVectorSet* result, dxy tag, NativeLayouts.Group11.NativeRecord077* state, HotPoint* hotPoint)
	{
		// The helper takes state first and result second, which is not the order of the handler's
		// own parameters (result, tag, state, hotPoint). Keep that mapping if either signature
		// changes.
		aiuv(state, result, hotPoint);
		return result;
	}

	/// <summary>
	/// Returns value without reading or dereferencing anything. The right argument is ignored, so a
	/// null right changes nothing and a null value comes back as null.
	/// </summary>
	internal unsafe static eir* ForwardOperand2(
		eir* value, NullableBase* right)
	{
		return value;
	}

	/// <summary>
	/// Returns the record pointer it receives. Nothing is dereferenced, so a null pointer passes
	/// through without error.
	/// </summary>
	internal unsafe static NativeLayouts.Group11.NativeRecord082* ForwardPointer3(
		NativeLayouts.Group11.NativeRecord082* value)
	{
		return value;
	}

	/// <summary>
	/// Sends the vector set stored at point to aiut, together with state and hotPoint. The context
	/// argument is not used.
	/// </summary>
	internal unsafe static void ApplyHotPointAction4(ExecutionContext context, NativeLayouts.Group11.NativeRecord082* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		// The expression *point dereferences the pointer inside this method, so point must be
		// non-null and must address a full PackedVectorSet before the call.
		aiut(state, *point, hotPoint);
	}

	internal unsafe static eis* ForwardOperand5(
		eis* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group11.NativeRecord086* ForwardPointer6(NativeLayouts.Group11.NativeRecord086* value)
	{
		return value;
	}

	/// <summary>
	/// This handler has no vector argument; only the record and the hot point reach aiur. The
	/// context argument is not read.
	/// </summary>
	internal unsafe static void ApplyHotPointAction7(ExecutionContext context, NativeLayouts.Group11.NativeRecord086* state, HotPoint* hotPoint)
	{
		aiur(state, hotPoint);
	}

	internal unsafe static eit* ForwardOperand8(
		eit* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group11.NativeRecord085* ForwardPointer9(NativeLayouts.Group11.NativeRecord085* value)
	{
		return value;
	}

	/// <summary>
	/// Follows the same pattern as ApplyHotPointTransform1 for NativeRecord085 and aiup. The
	/// handler writes nothing itself, and any output in result comes from the helper.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform10(PackedVectorSet* result, dxy tag, NativeLayouts.Group11.NativeRecord085* state, HotPoint* hotPoint)
	{
		aiup(state, result, hotPoint);
		return result;
	}

	internal unsafe static eiu* ForwardOperand11(
		eiu* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group11.NativeRecord076* ForwardPointer12(NativeLayouts.Group11.NativeRecord076* value)
	{
		return value;
	}

	/// <summary>
	/// Sends the vector set at point to aiun by value, next to state and hotPoint. A null point
	/// fails here, before aiun runs.
	/// </summary>
	internal unsafe static void ApplyHotPointAction13(ExecutionContext context, NativeLayouts.Group11.NativeRecord076* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiun(state, *point, hotPoint);
	}

	internal unsafe static eiv* ForwardOperand14(
		eiv* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group11.NativeRecord084* ForwardPointer15(NativeLayouts.Group11.NativeRecord084* value)
	{
		return value;
	}

	/// <summary>
	/// Gives aiul only the NativeRecord084 state and the hot point. No vector data is involved.
	/// </summary>
	internal unsafe static void ApplyHotPointAction16(ExecutionContext context, NativeLayouts.Group11.NativeRecord084* state, HotPoint* hotPoint)
	{
		aiul(state, hotPoint);
	}

	internal unsafe static eiw* ForwardOperand17(
		eiw* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group11.NativeRecord083* ForwardPointer18(NativeLayouts.Group11.NativeRecord083* value)
	{
		return value;
	}

	internal unsafe static eix* ForwardOperand19(
		eix* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group11.NativeRecord075* ForwardPointer20(NativeLayouts.Group11.NativeRecord075* value)
	{
		return value;
	}

	/// <summary>
	/// Dereferences point for aiuh, so the pointer is needed even though the only other data passed
	/// is state and hotPoint.
	/// </summary>
	internal unsafe static void ApplyHotPointAction21(ExecutionContext context, NativeLayouts.Group11.NativeRecord075* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiuh(state, *point, hotPoint);
	}

	internal unsafe static eiy* ForwardOperand22(
		eiy* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord088* ForwardPointer23(NativeLayouts.Group12.NativeRecord088* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for the Group12 record NativeRecord088. It returns result unchanged after
	/// aiuf has received it, and tag is ignored.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform24(PackedVectorSet* result, dxy tag, NativeLayouts.Group12.NativeRecord088* state, HotPoint* hotPoint)
	{
		aiuf(state, result, hotPoint);
		return result;
	}

	internal unsafe static eiz* ForwardOperand25(
		eiz* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord091* ForwardPointer26(NativeLayouts.Group12.NativeRecord091* value)
	{
		return value;
	}

	/// <summary>
	/// Rotate step for NativeRecord091. It takes the group value from the start of state and calls
	/// RotateGroup with the vector and the fixed pair 3, 1. The hotPoint and context arguments are
	/// not read.
	/// </summary>
	internal unsafe static void RotateGroupStep27(ExecutionContext context, NativeLayouts.Group12.NativeRecord091* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		// Copies the vector set out of the caller's memory into a local before the call. This
		// dereference needs point to be non-null.
		PackedVectorSet vector = *point;
		// Reinterprets the first eight bytes of the state record as a long. State must therefore
		// point to at least eight readable bytes, whatever its declared layout.
		RotateGroup(*(long*)(state), vector, 3, 1);
	}

	internal unsafe static eja* ForwardOperand28(
		eja* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord093* ForwardPointer29(NativeLayouts.Group12.NativeRecord093* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for NativeRecord093. The buffer goes to aiub as its second argument and is
	/// then returned as it is.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform30(PackedVectorSet* result, dxy tag, NativeLayouts.Group12.NativeRecord093* state, HotPoint* hotPoint)
	{
		aiub(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejb* ForwardOperand31(
		ejb* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord094* ForwardPointer32(NativeLayouts.Group12.NativeRecord094* value)
	{
		return value;
	}

	/// <summary>
	/// Same as RotateGroupStep27 apart from the constant pair, which here is 2, 0. In each of the
	/// four rotate steps the second constant is the first plus two, modulo four: 2 + 2 = 4, and 4
	/// mod 4 = 0.
	/// </summary>
	internal unsafe static void RotateGroupStep33(ExecutionContext context, NativeLayouts.Group12.NativeRecord094* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		PackedVectorSet vector = *point;
		RotateGroup(*(long*)(state), vector, 2, 0);
	}

	internal unsafe static ejc* ForwardOperand34(
		ejc* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord089* ForwardPointer35(NativeLayouts.Group12.NativeRecord089* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for NativeRecord089, passing state, result and hotPoint to aitx in that
	/// order.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform36(PackedVectorSet* result, dxy tag, NativeLayouts.Group12.NativeRecord089* state, HotPoint* hotPoint)
	{
		aitx(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejd* ForwardOperand37(
		ejd* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord092* ForwardPointer38(NativeLayouts.Group12.NativeRecord092* value)
	{
		return value;
	}

	/// <summary>
	/// Rotate step with the pair 1, 3. Checking the rule, 1 + 2 = 3, so the second value again sits
	/// two steps after the first, modulo four.
	/// </summary>
	internal unsafe static void RotateGroupStep39(ExecutionContext context, NativeLayouts.Group12.NativeRecord092* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		PackedVectorSet vector = *point;
		RotateGroup(*(long*)(state), vector, 1, 3);
	}

	internal unsafe static eje* ForwardOperand40(
		eje* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord090* ForwardPointer41(NativeLayouts.Group12.NativeRecord090* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for NativeRecord090 through aitt. The returned pointer is the one passed
	/// in, not a new allocation.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform42(PackedVectorSet* result, dxy tag, NativeLayouts.Group12.NativeRecord090* state, HotPoint* hotPoint)
	{
		aitt(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejf* ForwardOperand43(
		ejf* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group12.NativeRecord087* ForwardPointer44(NativeLayouts.Group12.NativeRecord087* value)
	{
		return value;
	}

	/// <summary>
	/// Rotate step with the pair 0, 2. Across the four rotate steps the first constant takes each
	/// of 3, 2, 1 and 0 exactly once, and the second follows as (first + 2) mod 4.
	/// </summary>
	internal unsafe static void RotateGroupStep45(ExecutionContext context, NativeLayouts.Group12.NativeRecord087* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		PackedVectorSet vector = *point;
		RotateGroup(*(long*)(state), vector, 0, 2);
	}

	internal unsafe static ejg* ForwardOperand46(
		ejg* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord067* ForwardPointer47(NativeLayouts.Group10.NativeRecord067* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for the Group10 record NativeRecord067. The buffer goes to aito, then
	/// comes back as the return value.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform48(PackedVectorSet* result, dxy tag, NativeLayouts.Group10.NativeRecord067* state, HotPoint* hotPoint)
	{
		aito(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejh* ForwardOperand49(
		ejh* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord071* ForwardPointer50(NativeLayouts.Group10.NativeRecord071* value)
	{
		return value;
	}

	/// <summary>
	/// Resize step for NativeRecord071. It reads the leading long of state and calls ResizeGroup
	/// with the copied vector and the pair 3, 1, the same constants as the first rotate step.
	/// </summary>
	internal unsafe static void ResizeGroupStep51(ExecutionContext context, NativeLayouts.Group10.NativeRecord071* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		PackedVectorSet vector = *point;
		// The long read here comes from state offset zero, so the record must start with that
		// eight-byte value for ResizeGroup to receive it.
		ResizeGroup(*(long*)(state), vector, 3, 1);
	}

	internal unsafe static eji* ForwardOperand52(
		eji* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord068* ForwardPointer53(NativeLayouts.Group10.NativeRecord068* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for NativeRecord068 via aitk. The tag parameter is present only to match
	/// the callback shape and is not read.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform54(PackedVectorSet* result, dxy tag, NativeLayouts.Group10.NativeRecord068* state, HotPoint* hotPoint)
	{
		aitk(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejj* ForwardOperand55(
		ejj* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord074* ForwardPointer56(NativeLayouts.Group10.NativeRecord074* value)
	{
		return value;
	}

	/// <summary>
	/// Resize step with the pair 2, 0. It follows the same rule as the rotate steps: 2 + 2 = 4, and
	/// 4 mod 4 = 0.
	/// </summary>
	internal unsafe static void ResizeGroupStep57(ExecutionContext context, NativeLayouts.Group10.NativeRecord074* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		PackedVectorSet vector = *point;
		ResizeGroup(*(long*)(state), vector, 2, 0);
	}

	internal unsafe static ejk* ForwardOperand58(
		ejk* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord069* ForwardPointer59(NativeLayouts.Group10.NativeRecord069* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for NativeRecord069 via aitg. It returns the caller's buffer pointer.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform60(PackedVectorSet* result, dxy tag, NativeLayouts.Group10.NativeRecord069* state, HotPoint* hotPoint)
	{
		aitg(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejl* ForwardOperand61(
		ejl* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord072* ForwardPointer62(NativeLayouts.Group10.NativeRecord072* value)
	{
		return value;
	}

	/// <summary>
	/// Resize step with the pair 1, 3. Like the other steps, it copies *point to a local before
	/// calling ResizeGroup.
	/// </summary>
	internal unsafe static void ResizeGroupStep63(ExecutionContext context, NativeLayouts.Group10.NativeRecord072* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		PackedVectorSet vector = *point;
		ResizeGroup(*(long*)(state), vector, 1, 3);
	}

	internal unsafe static ejm* ForwardOperand64(
		ejm* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord070* ForwardPointer65(NativeLayouts.Group10.NativeRecord070* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for NativeRecord070 via aitc. A null result is forwarded and returned
	/// without any check.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform66(PackedVectorSet* result, dxy tag, NativeLayouts.Group10.NativeRecord070* state, HotPoint* hotPoint)
	{
		aitc(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejn* ForwardOperand67(
		ejn* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group10.NativeRecord073* ForwardPointer68(NativeLayouts.Group10.NativeRecord073* value)
	{
		return value;
	}

	/// <summary>
	/// Resize step with the pair 0, 2. Together with the three resize steps above, the first
	/// constant covers 3, 2, 1 and 0 once each.
	/// </summary>
	internal unsafe static void ResizeGroupStep69(ExecutionContext context, NativeLayouts.Group10.NativeRecord073* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		PackedVectorSet vector = *point;
		ResizeGroup(*(long*)(state), vector, 0, 2);
	}

	internal unsafe static ejo* ForwardOperand70(
		ejo* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord057* ForwardPointer71(NativeLayouts.Group09.NativeRecord057* value)
	{
		return value;
	}

	/// <summary>
	/// Group09 action for NativeRecord057. Only state and hotPoint are passed to aisy.
	/// </summary>
	internal unsafe static void ApplyHotPointAction72(ExecutionContext context, NativeLayouts.Group09.NativeRecord057* state, HotPoint* hotPoint)
	{
		aisy(state, hotPoint);
	}

	internal unsafe static ejp* ForwardOperand73(
		ejp* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord064* ForwardPointer74(NativeLayouts.Group09.NativeRecord064* value)
	{
		return value;
	}

	/// <summary>
	/// Transform handler for NativeRecord064. It hands result to aisw in the middle argument slot
	/// and returns it.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform75(PackedVectorSet* result, dxy tag, NativeLayouts.Group09.NativeRecord064* state, HotPoint* hotPoint)
	{
		aisw(state, result, hotPoint);
		return result;
	}

	internal unsafe static ejq* ForwardOperand76(
		ejq* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord056* ForwardPointer77(NativeLayouts.Group09.NativeRecord056* value)
	{
		return value;
	}

	/// <summary>
	/// Passes the dereferenced vector set to aisu. Point must be valid here because the read
	/// happens in this method.
	/// </summary>
	internal unsafe static void ApplyHotPointAction78(ExecutionContext context, NativeLayouts.Group09.NativeRecord056* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aisu(state, *point, hotPoint);
	}

	internal unsafe static ejr* ForwardOperand79(
		ejr* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord065* ForwardPointer80(NativeLayouts.Group09.NativeRecord065* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord065 that forwards state and hotPoint to aiss. It has no vector
	/// argument and does not use context.
	/// </summary>
	internal unsafe static void ApplyHotPointAction81(ExecutionContext context, NativeLayouts.Group09.NativeRecord065* state, HotPoint* hotPoint)
	{
		aiss(state, hotPoint);
	}

	internal unsafe static ejs* ForwardOperand82(
		ejs* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord061* ForwardPointer83(NativeLayouts.Group09.NativeRecord061* value)
	{
		return value;
	}

	internal unsafe static ejt* ForwardOperand84(
		ejt* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord060* ForwardPointer85(NativeLayouts.Group09.NativeRecord060* value)
	{
		return value;
	}

	/// <summary>
	/// Sends the vector set at point to aiso, with state first and hotPoint last.
	/// </summary>
	internal unsafe static void ApplyHotPointAction86(ExecutionContext context, NativeLayouts.Group09.NativeRecord060* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiso(state, *point, hotPoint);
	}

	internal unsafe static eju* ForwardOperand87(
		eju* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord055* ForwardPointer88(NativeLayouts.Group09.NativeRecord055* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord055 that calls aism with state and hotPoint.
	/// </summary>
	internal unsafe static void ApplyHotPointAction89(ExecutionContext context, NativeLayouts.Group09.NativeRecord055* state, HotPoint* hotPoint)
	{
		aism(state, hotPoint);
	}

	internal unsafe static ejv* ForwardOperand90(
		ejv* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord058* ForwardPointer91(NativeLayouts.Group09.NativeRecord058* value)
	{
		return value;
	}

	internal unsafe static ejw* ForwardOperand92(
		ejw* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord066* ForwardPointer93(NativeLayouts.Group09.NativeRecord066* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord066. It dereferences point for aisi, so a null point fails inside
	/// this handler.
	/// </summary>
	internal unsafe static void ApplyHotPointAction94(ExecutionContext context, NativeLayouts.Group09.NativeRecord066* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aisi(state, *point, hotPoint);
	}

	internal unsafe static ejx* ForwardOperand95(
		ejx* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord062* ForwardPointer96(NativeLayouts.Group09.NativeRecord062* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord062 that forwards state and hotPoint to aisg.
	/// </summary>
	internal unsafe static void ApplyHotPointAction97(ExecutionContext context, NativeLayouts.Group09.NativeRecord062* state, HotPoint* hotPoint)
	{
		aisg(state, hotPoint);
	}

	internal unsafe static ejy* ForwardOperand98(
		ejy* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord059* ForwardPointer99(NativeLayouts.Group09.NativeRecord059* value)
	{
		return value;
	}

	internal unsafe static ejz* ForwardOperand100(
		ejz* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group09.NativeRecord063* ForwardPointer101(NativeLayouts.Group09.NativeRecord063* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord063. It reads the vector set at point and passes it to aisc along
	/// with state and hotPoint.
	/// </summary>
	internal unsafe static void ApplyHotPointAction102(ExecutionContext context, NativeLayouts.Group09.NativeRecord063* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aisc(state, *point, hotPoint);
	}

	internal unsafe static eka* ForwardOperand103(
		eka* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group06.NativeRecord044* ForwardPointer104(NativeLayouts.Group06.NativeRecord044* value)
	{
		return value;
	}

	/// <summary>
	/// Group06 action for NativeRecord044, passing state and hotPoint to airz.
	/// </summary>
	internal unsafe static void ApplyHotPointAction105(ExecutionContext context, NativeLayouts.Group06.NativeRecord044* state, HotPoint* hotPoint)
	{
		airz(state, hotPoint);
	}

	internal unsafe static ekb* ForwardOperand106(
		ekb* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group06.NativeRecord043* ForwardPointer107(NativeLayouts.Group06.NativeRecord043* value)
	{
		return value;
	}

	internal unsafe static ekc* ForwardOperand108(
		ekc* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group06.NativeRecord042* ForwardPointer109(NativeLayouts.Group06.NativeRecord042* value)
	{
		return value;
	}

	/// <summary>
	/// Dereferences point for airv, which receives the vector set by value between state and
	/// hotPoint.
	/// </summary>
	internal unsafe static void ApplyHotPointAction110(ExecutionContext context, NativeLayouts.Group06.NativeRecord042* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		airv(state, *point, hotPoint);
	}

	internal unsafe static ekd* ForwardOperand111(
		ekd* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group06.NativeRecord046* ForwardPointer112(NativeLayouts.Group06.NativeRecord046* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord046 that sends state and hotPoint to airt.
	/// </summary>
	internal unsafe static void ApplyHotPointAction113(ExecutionContext context, NativeLayouts.Group06.NativeRecord046* state, HotPoint* hotPoint)
	{
		airt(state, hotPoint);
	}

	internal unsafe static eke* ForwardOperand114(
		eke* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group06.NativeRecord045* ForwardPointer115(NativeLayouts.Group06.NativeRecord045* value)
	{
		return value;
	}

	internal unsafe static ekf* ForwardOperand116(
		ekf* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group06.NativeRecord041* ForwardPointer117(NativeLayouts.Group06.NativeRecord041* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord041. It dereferences point before calling airp.
	/// </summary>
	internal unsafe static void ApplyHotPointAction118(ExecutionContext context, NativeLayouts.Group06.NativeRecord041* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		airp(state, *point, hotPoint);
	}

	internal unsafe static ekg* ForwardOperand119(
		ekg* value, NullableBase* right)
	{
		return value;
	}

	/// <summary>
	/// Relay for k.Core4.ProbeDwd that returns the pointer it is given.
	/// </summary>
	internal unsafe static k.Core4.ProbeDwd* ForwardPointer120(k.Core4.ProbeDwd* value)
	{
		return value;
	}

	internal unsafe static ekh* ForwardOperand121(
		ekh* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDwa* ForwardPointer122(k.Core4.ProbeDwa* value)
	{
		return value;
	}

	internal unsafe static eki* ForwardOperand123(
		eki* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDwb* ForwardPointer124(k.Core4.ProbeDwb* value)
	{
		return value;
	}

	internal unsafe static ekj* ForwardOperand125(
		ekj* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDwc* ForwardPointer126(k.Core4.ProbeDwc* value)
	{
		return value;
	}

	/// <summary>
	/// Unlike most handlers here, this one passes point itself rather than *point. Nothing is
	/// dereferenced in this method, so a null point reaches aoki unread.
	/// </summary>
	internal unsafe static void ApplyHotPointAction127(ExecutionContext context, k.Core4.ProbeDwc* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		// Because the address is forwarded, aoki receives the caller's own PackedVectorSet
		// location, not a local copy.
		aoki(state, point, hotPoint);
	}

	internal unsafe static ekk* ForwardOperand128(
		ekk* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDvz* ForwardPointer129(k.Core4.ProbeDvz* value)
	{
		return value;
	}

	internal unsafe static ekl* ForwardOperand130(
		ekl* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDvy* ForwardPointer131(k.Core4.ProbeDvy* value)
	{
		return value;
	}

	/// <summary>
	/// Passes three vector-set pointers, in order and undereferenced, to airb. There is no
	/// hot-point argument, and context is not read.
	/// </summary>
	internal unsafe static void ApplyHotPointAction132(ExecutionContext context, k.Core4.ProbeDvy* state, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
	{
		airb(state, first, second, third);
	}

	internal unsafe static ekm* ForwardOperand133(
		ekm* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDvv* ForwardPointer134(k.Core4.ProbeDvv* value)
	{
		return value;
	}

	internal unsafe static ekn* ForwardOperand135(
		ekn* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDvw* ForwardPointer136(k.Core4.ProbeDvw* value)
	{
		return value;
	}

	internal unsafe static eko* ForwardOperand137(
		eko* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static k.Core4.ProbeDvx* ForwardPointer138(k.Core4.ProbeDvx* value)
	{
		return value;
	}

	/// <summary>
	/// Action for k.Core4.ProbeDvx. It dereferences point for aiqv, so point must be non-null here.
	/// </summary>
	internal unsafe static void ApplyHotPointAction139(ExecutionContext context, k.Core4.ProbeDvx* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiqv(state, *point, hotPoint);
	}

	internal unsafe static ekp* ForwardOperand140(
		ekp* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord005* ForwardPointer141(NativeLayouts.Group01.NativeRecord005* value)
	{
		return value;
	}

	internal unsafe static ekq* ForwardOperand142(
		ekq* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord016* ForwardPointer143(NativeLayouts.Group01.NativeRecord016* value)
	{
		return value;
	}

	internal unsafe static ekr* ForwardOperand144(
		ekr* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord011* ForwardPointer145(NativeLayouts.Group01.NativeRecord011* value)
	{
		return value;
	}

	/// <summary>
	/// Group01 action for NativeRecord011. It hands the vector set at point to aiqo with state and
	/// hotPoint.
	/// </summary>
	internal unsafe static void ApplyHotPointAction146(ExecutionContext context, NativeLayouts.Group01.NativeRecord011* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiqo(state, *point, hotPoint);
	}

	internal unsafe static eks* ForwardOperand147(
		eks* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord017* ForwardPointer148(NativeLayouts.Group01.NativeRecord017* value)
	{
		return value;
	}

	/// <summary>
	/// Forwards two vector-set pointers unchanged to aiqm. No hot point is involved, and neither
	/// pointer is dereferenced here.
	/// </summary>
	internal unsafe static void ApplyHotPointAction149(ExecutionContext context, NativeLayouts.Group01.NativeRecord017* state, PackedVectorSet* first, PackedVectorSet* second)
	{
		aiqm(state, first, second);
	}

	internal unsafe static ekt* ForwardOperand150(
		ekt* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord021* ForwardPointer151(NativeLayouts.Group01.NativeRecord021* value)
	{
		return value;
	}

	internal unsafe static eku* ForwardOperand152(
		eku* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord001* ForwardPointer153(NativeLayouts.Group01.NativeRecord001* value)
	{
		return value;
	}

	internal unsafe static ekv* ForwardOperand154(
		ekv* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord002* ForwardPointer155(NativeLayouts.Group01.NativeRecord002* value)
	{
		return value;
	}

	internal unsafe static ekw* ForwardOperand156(
		ekw* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord014* ForwardPointer157(NativeLayouts.Group01.NativeRecord014* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord014 that dereferences point before calling aiqe.
	/// </summary>
	internal unsafe static void ApplyHotPointAction158(ExecutionContext context, NativeLayouts.Group01.NativeRecord014* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiqe(state, *point, hotPoint);
	}

	internal unsafe static ekx* ForwardOperand159(
		ekx* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord015* ForwardPointer160(NativeLayouts.Group01.NativeRecord015* value)
	{
		return value;
	}

	/// <summary>
	/// Two-pointer action for NativeRecord015. The first and second pointers reach aiqc in the same
	/// order they arrive.
	/// </summary>
	internal unsafe static void ApplyHotPointAction161(ExecutionContext context, NativeLayouts.Group01.NativeRecord015* state, PackedVectorSet* first, PackedVectorSet* second)
	{
		aiqc(state, first, second);
	}

	internal unsafe static eky* ForwardOperand162(
		eky* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.AnimationPointerN* ForwardPointer163(NativeLayouts.Group01.AnimationPointerN* value)
	{
		return value;
	}

	internal unsafe static ekz* ForwardOperand164(
		ekz* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord004* ForwardPointer165(NativeLayouts.Group01.NativeRecord004* value)
	{
		return value;
	}

	internal unsafe static ela* ForwardOperand166(
		ela* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord009* ForwardPointer167(NativeLayouts.Group01.NativeRecord009* value)
	{
		return value;
	}

	internal unsafe static elb* ForwardOperand168(
		elb* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord013* ForwardPointer169(NativeLayouts.Group01.NativeRecord013* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord013. It sends the vector set read from point to aipu.
	/// </summary>
	internal unsafe static void ApplyHotPointAction170(ExecutionContext context, NativeLayouts.Group01.NativeRecord013* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aipu(state, *point, hotPoint);
	}

	internal unsafe static elc* ForwardOperand171(
		elc* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord003* ForwardPointer172(NativeLayouts.Group01.NativeRecord003* value)
	{
		return value;
	}

	/// <summary>
	/// Two-pointer action for NativeRecord003 via aips. Null checks, if any, are left to the helper
	/// because nothing here reads the pointers.
	/// </summary>
	internal unsafe static void ApplyHotPointAction173(ExecutionContext context, NativeLayouts.Group01.NativeRecord003* state, PackedVectorSet* first, PackedVectorSet* second)
	{
		aips(state, first, second);
	}

	internal unsafe static eld* ForwardOperand174(
		eld* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord020* ForwardPointer175(NativeLayouts.Group01.NativeRecord020* value)
	{
		return value;
	}

	internal unsafe static ele* ForwardOperand176(
		ele* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.AnimationPointerH* ForwardPointer177(NativeLayouts.Group01.AnimationPointerH* value)
	{
		return value;
	}

	internal unsafe static elf* ForwardOperand178(
		elf* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord018* ForwardPointer179(NativeLayouts.Group01.NativeRecord018* value)
	{
		return value;
	}

	internal unsafe static elg* ForwardOperand180(
		elg* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord010* ForwardPointer181(NativeLayouts.Group01.NativeRecord010* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord010, dereferencing point for aipk.
	/// </summary>
	internal unsafe static void ApplyHotPointAction182(ExecutionContext context, NativeLayouts.Group01.NativeRecord010* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aipk(state, *point, hotPoint);
	}

	internal unsafe static elh* ForwardOperand183(
		elh* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord019* ForwardPointer184(NativeLayouts.Group01.NativeRecord019* value)
	{
		return value;
	}

	internal unsafe static eli* ForwardOperand185(
		eli* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord008* ForwardPointer186(NativeLayouts.Group01.NativeRecord008* value)
	{
		return value;
	}

	internal unsafe static elj* ForwardOperand187(
		elj* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord006* ForwardPointer188(NativeLayouts.Group01.NativeRecord006* value)
	{
		return value;
	}

	internal unsafe static elk* ForwardOperand189(
		elk* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord012* ForwardPointer190(NativeLayouts.Group01.NativeRecord012* value)
	{
		return value;
	}

	internal unsafe static ell* ForwardOperand191(
		ell* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group01.NativeRecord007* ForwardPointer192(NativeLayouts.Group01.NativeRecord007* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord007 that passes state, the vector set at point and hotPoint to aipa.
	/// </summary>
	internal unsafe static void ApplyHotPointAction193(ExecutionContext context, NativeLayouts.Group01.NativeRecord007* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aipa(state, *point, hotPoint);
	}

	internal unsafe static elm* ForwardOperand194(
		elm* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord031* ForwardPointer195(NativeLayouts.Group05.NativeRecord031* value)
	{
		return value;
	}

	/// <summary>
	/// Group05 transform handler for NativeRecord031. It hands the buffer to aiox and returns the
	/// same pointer.
	/// </summary>
	internal unsafe static PackedVectorSet* ApplyHotPointTransform196(PackedVectorSet* result, dxy tag, NativeLayouts.Group05.NativeRecord031* state, HotPoint* hotPoint)
	{
		aiox(state, result, hotPoint);
		return result;
	}

	internal unsafe static eln* ForwardOperand197(
		eln* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord038* ForwardPointer198(NativeLayouts.Group05.NativeRecord038* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord038. It dereferences point before calling aiov.
	/// </summary>
	internal unsafe static void ApplyHotPointAction199(ExecutionContext context, NativeLayouts.Group05.NativeRecord038* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiov(state, *point, hotPoint);
	}

	internal unsafe static elo* ForwardOperand200(
		elo* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord039* ForwardPointer201(NativeLayouts.Group05.NativeRecord039* value)
	{
		return value;
	}

	internal unsafe static elp* ForwardOperand202(
		elp* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord036* ForwardPointer203(NativeLayouts.Group05.NativeRecord036* value)
	{
		return value;
	}

	internal unsafe static elq* ForwardOperand204(
		elq* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord032* ForwardPointer205(NativeLayouts.Group05.NativeRecord032* value)
	{
		return value;
	}

	internal unsafe static elr* ForwardOperand206(
		elr* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord035* ForwardPointer207(NativeLayouts.Group05.NativeRecord035* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord035. It reads the vector set at point for aion.
	/// </summary>
	internal unsafe static void ApplyHotPointAction208(ExecutionContext context, NativeLayouts.Group05.NativeRecord035* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aion(state, *point, hotPoint);
	}

	internal unsafe static els* ForwardOperand209(
		els* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord040* ForwardPointer210(NativeLayouts.Group05.NativeRecord040* value)
	{
		return value;
	}

	internal unsafe static elt* ForwardOperand211(
		elt* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord034* ForwardPointer212(NativeLayouts.Group05.NativeRecord034* value)
	{
		return value;
	}

	internal unsafe static elu* ForwardOperand213(
		elu* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord033* ForwardPointer214(NativeLayouts.Group05.NativeRecord033* value)
	{
		return value;
	}

	internal unsafe static elv* ForwardOperand215(
		elv* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group05.NativeRecord037* ForwardPointer216(NativeLayouts.Group05.NativeRecord037* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord037, dereferencing point for aiof.
	/// </summary>
	internal unsafe static void ApplyHotPointAction217(ExecutionContext context, NativeLayouts.Group05.NativeRecord037* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		aiof(state, *point, hotPoint);
	}

	internal unsafe static elw* ForwardOperand218(
		elw* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group07.NativeRecord052* ForwardPointer219(NativeLayouts.Group07.NativeRecord052* value)
	{
		return value;
	}

	/// <summary>
	/// Group07 two-pointer action for NativeRecord052. Both pointers go to aioc without being read.
	/// </summary>
	internal unsafe static void ApplyHotPointAction220(ExecutionContext context, NativeLayouts.Group07.NativeRecord052* state, PackedVectorSet* first, PackedVectorSet* second)
	{
		aioc(state, first, second);
	}

	internal unsafe static elx* ForwardOperand221(
		elx* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group07.NativeRecord047* ForwardPointer222(NativeLayouts.Group07.NativeRecord047* value)
	{
		return value;
	}

	/// <summary>
	/// Three-pointer action for NativeRecord047. The pointers are passed to aioa in their original
	/// order.
	/// </summary>
	internal unsafe static void ApplyHotPointAction223(ExecutionContext context, NativeLayouts.Group07.NativeRecord047* state, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
	{
		aioa(state, first, second, third);
	}

	internal unsafe static ely* ForwardOperand224(
		ely* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group07.NativeRecord049* ForwardPointer225(NativeLayouts.Group07.NativeRecord049* value)
	{
		return value;
	}

	/// <summary>
	/// Two-pointer action for NativeRecord049 via ainy.
	/// </summary>
	internal unsafe static void ApplyHotPointAction226(ExecutionContext context, NativeLayouts.Group07.NativeRecord049* state, PackedVectorSet* first, PackedVectorSet* second)
	{
		ainy(state, first, second);
	}

	internal unsafe static elz* ForwardOperand227(
		elz* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group07.NativeRecord051* ForwardPointer228(NativeLayouts.Group07.NativeRecord051* value)
	{
		return value;
	}

	/// <summary>
	/// Three-pointer action for NativeRecord051 via ainw. Context is not read.
	/// </summary>
	internal unsafe static void ApplyHotPointAction229(ExecutionContext context, NativeLayouts.Group07.NativeRecord051* state, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
	{
		ainw(state, first, second, third);
	}

	internal unsafe static ema* ForwardOperand230(
		ema* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group07.NativeRecord050* ForwardPointer231(NativeLayouts.Group07.NativeRecord050* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord050 that gives ainu only state and hotPoint.
	/// </summary>
	internal unsafe static void ApplyHotPointAction232(ExecutionContext context, NativeLayouts.Group07.NativeRecord050* state, HotPoint* hotPoint)
	{
		ainu(state, hotPoint);
	}

	internal unsafe static emb* ForwardOperand233(
		emb* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group07.NativeRecord048* ForwardPointer234(NativeLayouts.Group07.NativeRecord048* value)
	{
		return value;
	}

	internal unsafe static emc* ForwardOperand235(
		emc* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group07.NativeRecord053* ForwardPointer236(NativeLayouts.Group07.NativeRecord053* value)
	{
		return value;
	}

	/// <summary>
	/// Action for NativeRecord053. It dereferences point for ainq, so point must be non-null.
	/// </summary>
	internal unsafe static void ApplyHotPointAction237(ExecutionContext context, NativeLayouts.Group07.NativeRecord053* state, PackedVectorSet* point, HotPoint* hotPoint)
	{
		ainq(state, *point, hotPoint);
	}

	internal unsafe static emd* ForwardOperand238(
		emd* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group03.NativeRecord023* ForwardPointer239(NativeLayouts.Group03.NativeRecord023* value)
	{
		return value;
	}

	/// <summary>
	/// Hatch step for the Group03 record NativeRecord023. UpdateHatch receives only the long at the
	/// start of state, and context and hotPoint are ignored.
	/// </summary>
	internal unsafe static void UpdateHatch240(ExecutionContext context, NativeLayouts.Group03.NativeRecord023* state, HotPoint* hotPoint)
	{
		// The eight-byte read at offset zero requires a non-null state that begins with that
		// value.
		UpdateHatch(*(long*)(state));
	}

	internal unsafe static eme* ForwardOperand241(
		eme* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group02.NativeRecord022* ForwardPointer242(NativeLayouts.Group02.NativeRecord022* value)
	{
		return value;
	}

	/// <summary>
	/// Does the same as UpdateHatch240 for the Group02 record NativeRecord022. Both read the
	/// leading long the same way, so the two records must start with the same eight-byte value.
	/// </summary>
	internal unsafe static void UpdateHatch243(ExecutionContext context, NativeLayouts.Group02.NativeRecord022* state, HotPoint* hotPoint)
	{
		UpdateHatch(*(long*)(state));
	}

	internal unsafe static emf* ForwardOperand244(
		emf* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group04.NativeRecord028* ForwardPointer245(NativeLayouts.Group04.NativeRecord028* value)
	{
		return value;
	}

	/// <summary>
	/// Group04 two-pointer action for NativeRecord028, passing both pointers to ainj.
	/// </summary>
	internal unsafe static void ApplyHotPointAction246(ExecutionContext context, NativeLayouts.Group04.NativeRecord028* state, PackedVectorSet* first, PackedVectorSet* second)
	{
		ainj(state, first, second);
	}

	internal unsafe static emg* ForwardOperand247(
		emg* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group04.NativeRecord030* ForwardPointer248(NativeLayouts.Group04.NativeRecord030* value)
	{
		return value;
	}

	/// <summary>
	/// Three-pointer action for NativeRecord030 via ainh. No pointer is dereferenced here.
	/// </summary>
	internal unsafe static void ApplyHotPointAction249(ExecutionContext context, NativeLayouts.Group04.NativeRecord030* state, PackedVectorSet* first, PackedVectorSet* second, PackedVectorSet* third)
	{
		ainh(state, first, second, third);
	}

	internal unsafe static emh* ForwardOperand250(
		emh* value, NullableBase* right)
	{
		return value;
	}

	internal unsafe static NativeLayouts.Group04.NativeRecord029* ForwardPointer251(NativeLayouts.Group04.NativeRecord029* value)
	{
		return value;
	}

	/// <summary>
	/// Two-pointer action for NativeRecord029. First and second go to ainf unchanged and in order.
	/// </summary>
	internal unsafe static void ApplyHotPointAction252(ExecutionContext context, NativeLayouts.Group04.NativeRecord029* state, PackedVectorSet* first, PackedVectorSet* second)
	{
		ainf(state, first, second);
	}
}
