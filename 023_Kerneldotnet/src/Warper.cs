/*
 * Wraps native kernel objects in managed classes that hold a raw pointer and reach every field
 * through functions on Module1. Handles compare by address and wrap a pointer without copying it.
 * Release, where present, runs a Module1 call on the object, frees it with Module1.delete and
 * nulls the pointer. HN_LengthArticleSet keeps its opti, print and saw flags in managed memory
 * until SaveStatut writes them to native code. H_AddressPtr reads and writes address fields
 * straight in native memory on every access, and NativeSlot is an 8-byte native slot whose copy
 * and destroy go through Module1.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Kernel.dotnet;

namespace Kernel.dotnet
{
	/// <summary>
	/// Objet qui encapsule un objet natif de type HN_LengthPartPtr
	/// </summary>
	public class HN_LengthPartPtr : PartDataBase {
		/// <summary>
		/// Keeps the given length part pointer in the base class; no native object is created or
		/// copied here.
		/// </summary>
		public unsafe HN_LengthPartPtr(H_LengthPart* t) : base(t) {
		}

		/// <summary>
		/// Checked lives only in this managed object; nothing here passes it to native code, so it
		/// is lost when the wrapper is dropped.
		/// </summary>
		public unsafe bool Checked {
			[return: MarshalAs(UnmanagedType.U1)] get {
				return _checked;
			}
			[param: MarshalAs(UnmanagedType.U1)] set {
				_checked = value;
			}
		}
		private bool _checked;
		public string ArticleNumber {
			get {
				return _articleNumber;
			}
		}
		private string _articleNumber;
		public string ArticleDescription {
			get {
				return _articleDescription;
			}
		}
		private string _articleDescription;
		public string SurfaceFinish {
			get {
				return _surfaceFinish;
			}
		}
		private string _surfaceFinish;
		public double TotalWeight {
			get {
				return _totalWeight;
			}
		}
		private double _totalWeight;
		/// <summary>
		/// Each get builds a new wrapper around the object Module1.gge returns for this part, so
		/// two reads give two distinct wrappers over the same address.
		/// </summary>
		public unsafe HN_ProfileGroupIdealOrderLengthPtr OptiProperties {
			get {
				return new HN_ProfileGroupIdealOrderLengthPtr((IntPtr)Module1.gge(ToPointer()));
			}
			// Passes the part's own settings object and the given one to Module1.ggd; a null value
			// throws NullReferenceException at value.ToPointer() before any native call.
			set {
				Module1.ggd(Module1.gge(ToPointer()), value.ToPointer());
			}
		}
		/// <summary>
		/// Makes the profile take the settings given to it (OptiProperties) for its optimisation.
		/// </summary>
		public unsafe void ApplyChanges() {
			Module1.LengthPart_ApplyIdealOrderLength(ToPointer());
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_ProfileGroupIdealOrderLength
	/// </summary>
	public class ProfileGroupIdealOrderHandle {
		/// <summary>
		/// Raw native address; it may be null, and it becomes null after Release.
		/// </summary>
		protected unsafe H_ProfileGroupIdealOrderLength* pointer;
		public virtual unsafe H_ProfileGroupIdealOrderLength* ToPointer() {
			return pointer;
		}
		/// <summary>
		/// Calls Module1.ggc on the object, then frees it with Module1.delete and the fixed size;
		/// on a null pointer both calls are skipped.
		/// </summary>
		public virtual unsafe void Release() {
			H_ProfileGroupIdealOrderLength* hProfileGroupIdealOrderLength = pointer;
			if (hProfileGroupIdealOrderLength != null) {
				Module1.ggc(hProfileGroupIdealOrderLength);
				Module1.delete((void*)hProfileGroupIdealOrderLength, 920ul);
			}
			// Nulling the pointer makes a second Release do nothing instead of freeing the same
			// memory twice, but other wrappers over the same address still hold it.
			pointer = null;
		}
		/// <summary>
		/// Compares addresses, not contents; a null argument throws NullReferenceException.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(ProfileGroupIdealOrderHandle another) {
			return pointer == another.ToPointer();
		}
		public unsafe ProfileGroupIdealOrderHandle(H_ProfileGroupIdealOrderLength* t) {
			pointer = t;
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_LengthArticleSet
	/// </summary>
	public class LengthArticleSetHandle {
		/// <summary>
		/// Raw native address; it may be null, and it becomes null after Release.
		/// </summary>
		protected unsafe H_LengthArticleSet* pointer;
		public unsafe LengthArticleSetHandle(H_LengthArticleSet* t) {
			pointer = t;
		}
		public virtual unsafe H_LengthArticleSet* ToPointer() {
			return pointer;
		}
		/// <summary>
		/// Same order as the other Release methods: Module1.ggt on the object, then Module1.delete
		/// with the fixed size, then the pointer is nulled so a repeated call is harmless.
		/// </summary>
		public virtual unsafe void Release() {
			H_LengthArticleSet* hLengthArticleSet = pointer;
			if (hLengthArticleSet != null) {
				Module1.ggt(hLengthArticleSet);
				Module1.delete((void*)hLengthArticleSet, 528ul);
			}
			pointer = null;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(LengthArticleSetHandle another) {
			return pointer == another.ToPointer();
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type HN_LengthArticleSet
	/// </summary>
	public class HN_LengthArticleSet : LengthArticleSetHandle {
		public unsafe HN_LengthArticleSet(H_LengthArticleSet* t) : base(t) {
		}

		/// <summary>
		/// These three flags start false and are changed only through the setters below; native
		/// code sees them only after SaveStatut.
		/// </summary>
		private string description;
		private bool saw;
		private bool print;
		private bool opti;
		/// <summary>
		/// Read from native code on each call, not cached.
		/// </summary>
		public unsafe int GetOptiType() {
			return (int)Module1.ggl(ToPointer());
		}
		/// <summary>
		/// Builds a three-character code in the fixed order opti, print, saw, with "-" for each
		/// false flag. For example opti true, print false and saw true give "O-S". text starts as
		/// null, and concatenating null with "O" yields "O".
		/// </summary>
		public string GetStatut() {
			string text = null;
			if (opti) {
				text += "O";
			}
			else {
				text += "-";
			}
			if (print) {
				text += "D";
			}
			else {
				text += "-";
			}
			if (saw) {
				return text + "S";
			}
			return text + "-";
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetOpti() {
			return opti;
		}
		public void SetToOpti([MarshalAs(UnmanagedType.U1)] bool value) {
			opti = value;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetPrint() {
			return print;
		}
		public void SetPrint([MarshalAs(UnmanagedType.U1)] bool value) {
			print = value;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetToSaw() {
			return saw;
		}
		public void SetToSaw([MarshalAs(UnmanagedType.U1)] bool value) {
			saw = value;
		}
		/// <summary>
		/// Writes the managed flags into the native set in the order saw, print, opti. saw and
		/// print go as 1 or 0 and opti as a bool, so any change made with the setters is lost
		/// unless this is called.
		/// </summary>
		public unsafe void SaveStatut() {
			Module1.ggs(ToPointer(), saw ? 1 : 0);
			Module1.ggq(ToPointer(), print ? 1 : 0);
			Module1.ggo(ToPointer(), opti == true);
		}
	}
	/// <summary>
	/// Liste d'objets HN_LengthArticleSet construite depuis un objet natif de type H_List
	/// </summary>
	public partial class LengthArticleSetListBase : List<HN_LengthArticleSet> {
		/// <summary>
		/// Native list this managed list mirrors; it is set before update() is called so that
		/// update can use it.
		/// </summary>
		protected unsafe H_List* native;
		public unsafe LengthArticleSetListBase(H_List* n) {
			native = n;
			update();
		}
		/// <summary>
		/// Hides the List indexer with a get-only one, so code typed as this class cannot assign
		/// items by index; code holding it as List&lt;HN_LengthArticleSet&gt; still reaches the
		/// base setter.
		/// </summary>
		public new HN_LengthArticleSet this[int index] {
			get {
				return base[index];
			}
		}
		/// <summary>
		/// Reports false even though the indexer above has no setter; Add stays available.
		/// </summary>
		public bool IsReadOnly {
			[return: MarshalAs(UnmanagedType.U1)] get {
				return false;
			}
		}
		/// <summary>
		/// Hides List.Add but only forwards to it, so calls made through either type add the same
		/// way.
		/// </summary>
		public new void Add(HN_LengthArticleSet item) {
			base.Add(item);
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_List
	/// </summary>
	public class HN_LengthArticleSetList : LengthArticleSetListBase {
		public unsafe HN_LengthArticleSetList(H_List* n) : base(n) { }
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_OrderListPart
	/// </summary>
	public class HN_OrderListPartPtr : OrderListPartHandle {
		public unsafe HN_OrderListPartPtr(H_OrderListPart* t) : base(t) {
		}

		/// <summary>
		/// Returns the native short boxed as ValueType; unbox it as (short), because unboxing it as
		/// int throws InvalidCastException.
		/// </summary>
		public unsafe ValueType ResultType {
			get {
				return (short)Module1.ggx(pointer);
			}
		}
		/// <summary>
		/// Wraps in a new H_DbIdPtr the pointer Module1.ggv returns for this part.
		/// </summary>
		public unsafe H_DbIdPtr GetSpecificityCodeArticle() {
			return new H_DbIdPtr(Module1.ggv(pointer));
		}
		/// <summary>
		/// The order list part at the address given as decimal text (as the sum list's table
		/// holds it), or null for a text that is no address.
		/// </summary>
		public static unsafe HN_OrderListPartPtr GetOrderListPart(string address) {
			// Text that fails to parse, including null and "" (long.TryParse returns false), and
			// the text "0" all give null. Any other integer is taken as an address as it stands;
			// for example "4096" wraps address 4096.
			long value;
			if (!long.TryParse(address, out value) || value == 0) {
				return null;
			}
			return new HN_OrderListPartPtr((H_OrderListPart*)new IntPtr(value).ToPointer());
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_ORDER_LIST_PART
	/// </summary>
	public class OrderListPartHandle {
		/// <summary>
		/// Raw native address, set once by the constructor; no member of this class frees it.
		/// </summary>
		protected unsafe H_OrderListPart* pointer;
		public unsafe OrderListPartHandle(H_OrderListPart* t) {
			pointer = t;
		}
		public virtual unsafe H_OrderListPart* ToPointer() {
			return pointer;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(OrderListPartHandle another) {
			return pointer == another.ToPointer();
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type HN_EdgePartPartDataGeneric
	/// </summary>
	public class HN_EdgePartPartData : HN_PartData {
		/// <summary>
		/// Plain managed fields; nothing here copies them to or from the native part.
		/// </summary>
		public string IDNumber;
		public bool DisplayInto3DFramework;
		/// <summary>
		/// Both branches pass the same flag to base.Dispose inside a finally block. The attribute
		/// lets this method see corrupted-state exceptions on .NET Framework.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				try {
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				try {
				}
				finally {
					base.Dispose(false);
				}
			}
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type HN_FixedGlazingPartDataGeneric
	/// </summary>
	public class HN_FixedGlazingPartData : HN_PartData {
		public string Composition;
		public string Thickness;
		/// <summary>
		/// Same forwarding to base.Dispose as in HN_EdgePartPartData; Composition and Thickness are
		/// managed only.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				try {
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				try {
				}
				finally {
					base.Dispose(false);
				}
			}
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type HN_FixedGlazingComponentPartDataGeneric
	/// </summary>
	public class HN_FixedGlazingComponentPartData : HN_PartData {
		public int ComponentType;
		public string Thickness;
		/// <summary>
		/// Same forwarding to base.Dispose as the classes above; ComponentType and Thickness are
		/// managed only.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				try {
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				try {
				}
				finally {
					base.Dispose(false);
				}
			}
		}
	}
}
/// <summary>
/// The layout is fixed at 8 bytes so the struct matches the native slot holding the single long
/// handle.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeSlot {
	private long handle;
	/// <summary>
	/// Copying a slot goes through Module1.CloneGcHandle rather than a byte copy of handle.
	/// </summary>
	[SpecialName]
	public unsafe static void CopyFrom(NativeSlot* target, NativeSlot* source) {
		Module1.CloneGcHandle(target, source);
	}
	/// <summary>
	/// Destroying a slot goes through Module1.FreeGcHandle.
	/// </summary>
	[SpecialName]
	public unsafe static void Destroy(NativeSlot* slot) {
		Module1.FreeGcHandle(slot);
	}
}
namespace Kernel.dotnet {
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_Address
	/// </summary>
	public partial class H_AddressPtr {
		/// <summary>
		/// Untyped copy of the address; Init and Duplicate read it, so it must be kept in step with
		/// pointer.
		/// </summary>
		public unsafe void* hAddressPointer;
		/// <summary>
		/// Typed pointer that every property dereferences; while it is null, a property access
		/// passes null to native code.
		/// </summary>
		public unsafe H_Address* pointer;
		public unsafe H_AddressPtr() {
			pointer = null;
			// Allocates the native address and constructs it with Module1.gmb. If gmb throws,
			// constructed stays false and the finally block frees the memory with the same 1656
			// size before the exception propagates. A null allocation leaves both fields null.
			H_Address* memory = (H_Address*)Module1.@new(1656ul);
			bool constructed = false;
			H_Address* address;
			try {
				address = ((memory == null) ? null : Module1.gmb(memory));
				constructed = true;
			}
			finally {
				if (!constructed) {
					Module1.delete((void*)memory, 1656ul);
				}
			}
			hAddressPointer = address;
			pointer = address;
		}
		/// <summary>
		/// Takes an existing native address as it stands, without allocating or copying, so this
		/// wrapper and its source share one object.
		/// </summary>
		public unsafe H_AddressPtr(void* c) {
			pointer = null;
			hAddressPointer = c;
			pointer = (H_Address*)c;
		}
		/// <summary>
		/// Re-derives pointer from hAddressPointer; needed after hAddressPointer, which is public,
		/// has been set directly.
		/// </summary>
		public unsafe void Init() {
			pointer = (H_Address*)hAddressPointer;
		}
		/// <summary>
		/// Copies the address c, not this one: it allocates, constructs with Module1.gmb from c's
		/// object and frees the memory if that throws, as in the constructor.
		/// </summary>
		public unsafe H_AddressPtr Duplicate(H_AddressPtr c) {
			H_Address* memory = (H_Address*)Module1.@new(1656ul);
			bool constructed = false;
			H_Address* address;
			try {
				address = ((memory == null) ? null : Module1.gmb(memory, (H_Address*)c.hAddressPointer));
				constructed = true;
			}
			finally {
				if (!constructed) {
					Module1.delete((void*)memory, 1656ul);
				}
			}
			// Passes the new address and c's DbId, taken through the same gkh accessor DbId uses,
			// to Module1.glr, then wraps the new address.
			Module1.glr(address, Module1.gkh((H_Address*)c.hAddressPointer));
			return new H_AddressPtr(address);
		}
		/// <summary>
		/// Each string getter builds a new managed string from the char pointer Module1.fxo returns
		/// for the field, so edits to the returned string never reach native memory.
		/// </summary>
		public unsafe string Name1 {
			get {
				return new string(Module1.fxo(Module1.gkj(pointer)));
			}
			set {
				// The fixed block pins value so the garbage collector cannot move it while
				// StdString_Assign reads the characters.
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkj(pointer), text);
				}
			}
		}
		public unsafe string CompanyName {
			get {
				return new string(Module1.fxo(Module1.gki(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gki(pointer), text);
				}
			}
		}
		public unsafe string FirstName1 {
			get {
				return new string(Module1.fxo(Module1.gkl(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkl(pointer), text);
				}
			}
		}
		public unsafe string Salutation1 {
			get {
				return new string(Module1.fxo(Module1.gkn(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkn(pointer), text);
				}
			}
		}
		public unsafe string Name2 {
			get {
				return new string(Module1.fxo(Module1.gkk(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkk(pointer), text);
				}
			}
		}
		public unsafe string FirstName2 {
			get {
				return new string(Module1.fxo(Module1.gkm(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkm(pointer), text);
				}
			}
		}
		public unsafe string Salutation2 {
			get {
				return new string(Module1.fxo(Module1.gko(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gko(pointer), text);
				}
			}
		}
		public unsafe string Country {
			get {
				return new string(Module1.fxo(Module1.gkt(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkt(pointer), text);
				}
			}
		}
		public unsafe string CountryCode {
			get {
				return new string(Module1.fxo(Module1.gku(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gku(pointer), text);
				}
			}
		}
		/// <summary>
		/// The byte properties read and write index 0 of the pointer Module1 returns, so a set
		/// changes native memory at once without any save call.
		/// </summary>
		public unsafe byte CountryIndex {
			get {
				return Module1.gkv(pointer)[0];
			}
			set {
				Module1.gkv(pointer)[0] = value;
			}
		}
		public unsafe string City1 {
			get {
				return new string(Module1.fxo(Module1.gla(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gla(pointer), text);
				}
			}
		}
		public unsafe string Street {
			get {
				return new string(Module1.fxo(Module1.gkr(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkr(pointer), text);
				}
			}
		}
		public unsafe string StreetAddInfo {
			get {
				return new string(Module1.fxo(Module1.gks(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gks(pointer), text);
				}
			}
		}
		public unsafe string PoBox {
			get {
				return new string(Module1.fxo(Module1.gkw(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkw(pointer), text);
				}
			}
		}
		public unsafe string Zip0 {
			get {
				return new string(Module1.fxo(Module1.gkx(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gkx(pointer), text);
				}
			}
		}
		public unsafe string Zip1 {
			get {
				return new string(Module1.fxo(Module1.gky(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gky(pointer), text);
				}
			}
		}
		public unsafe byte Type0 {
			get {
				return Module1.gkz(pointer)[0];
			}
			set {
				Module1.gkz(pointer)[0] = value;
			}
		}
		public unsafe string CountrySelection {
			get {
				return new string(Module1.fxo(Module1.glb(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glb(pointer), text);
				}
			}
		}
		public unsafe string AreaCode {
			get {
				return new string(Module1.fxo(Module1.glc(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glc(pointer), text);
				}
			}
		}
		public unsafe string Phone {
			get {
				return new string(Module1.fxo(Module1.gld(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gld(pointer), text);
				}
			}
		}
		public unsafe string Fax {
			get {
				return new string(Module1.fxo(Module1.gle(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gle(pointer), text);
				}
			}
		}
		public unsafe string Email {
			get {
				return new string(Module1.fxo(Module1.glf(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glf(pointer), text);
				}
			}
		}
		public unsafe string Internet {
			get {
				return new string(Module1.fxo(Module1.glg(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glg(pointer), text);
				}
			}
		}
		public unsafe string Rem {
			get {
				return new string(Module1.fxo(Module1.glh(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glh(pointer), text);
				}
			}
		}
		public unsafe string Supplier {
			get {
				return new string(Module1.fxo(Module1.gma(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gma(pointer), text);
				}
			}
		}
		public unsafe string Email2 {
			get {
				return new string(Module1.fxo(Module1.gli(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gli(pointer), text);
				}
			}
		}
		public unsafe string MobilePhone {
			get {
				return new string(Module1.fxo(Module1.glj(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glj(pointer), text);
				}
			}
		}
		public unsafe string CustomerId {
			get {
				return new string(Module1.fxo(Module1.glk(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glk(pointer), text);
				}
			}
		}
		public unsafe string ShipToId {
			get {
				return new string(Module1.fxo(Module1.gll(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gll(pointer), text);
				}
			}
		}
		public unsafe string Info1 {
			get {
				return new string(Module1.fxo(Module1.glm(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glm(pointer), text);
				}
			}
		}
		public unsafe string Info2 {
			get {
				return new string(Module1.fxo(Module1.gln(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.gln(pointer), text);
				}
			}
		}
		public unsafe string Info3 {
			get {
				return new string(Module1.fxo(Module1.glo(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glo(pointer), text);
				}
			}
		}
		public unsafe string Info4 {
			get {
				return new string(Module1.fxo(Module1.glp(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glp(pointer), text);
				}
			}
		}
		public unsafe string Info5 {
			get {
				return new string(Module1.fxo(Module1.glq(pointer)));
			}
			set {
				fixed (char* text = value) {
					Module1.StdString_Assign(Module1.glq(pointer), text);
				}
			}
		}
		public unsafe byte IsAlvetecAddress {
			get {
				return Module1.gls(pointer)[0];
			}
			set {
				Module1.gls(pointer)[0] = value;
			}
		}
		/// <summary>
		/// Unlike the byte fields, Discount goes through a getter and a setter pair on Module1.
		/// </summary>
		public unsafe double Discount {
			get {
				return Module1.gkf(pointer);
			}
			set {
				Module1.gkg(pointer, value);
			}
		}
		public unsafe byte SalutationIndex1 {
			get {
				return Module1.gkp(pointer)[0];
			}
			set {
				Module1.gkp(pointer)[0] = value;
			}
		}
		public unsafe byte SalutationIndex2 {
			get {
				return Module1.gkq(pointer)[0];
			}
			set {
				Module1.gkq(pointer)[0] = value;
			}
		}
		/// <summary>
		/// Setting copies the given id into the address.
		/// </summary>
		public unsafe H_DbIdPtr DbId {
			// Each get wraps in a new H_DbIdPtr the pointer gkh returns for this address.
			get {
				return new H_DbIdPtr(Module1.gkh(pointer));
			}
			// DbId_Assign takes the address's own id as target and the given id as source; a null
			// value throws before the call.
			set {
				Module1.DbId_Assign(Module1.gkh(pointer), value.ToPointer());
			}
		}
		/// <summary>
		/// Returns the result of Module1.glz for this address.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SaveToDB() {
			return Module1.glz(pointer);
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_DoubleVariableExpression
	/// </summary>
	public class DoubleVariableExpressionHandle {
		/// <summary>
		/// Raw address of the expression; no member here frees it.
		/// </summary>
		protected unsafe H_DoubleVariableExpression* pointer;
		public unsafe DoubleVariableExpressionHandle(H_DoubleVariableExpression* t) {
			pointer = t;
		}
		public virtual unsafe H_DoubleVariableExpression* ToPointer() {
			return pointer;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(DoubleVariableExpressionHandle another) {
			return pointer == another.ToPointer();
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_DoubleVariableExpression
	/// </summary>
	public class H_DoubleVariableExpressionPtr : DoubleVariableExpressionHandle {
		public unsafe H_DoubleVariableExpressionPtr(H_DoubleVariableExpression* t) : base(t) {
		}

		/// <summary>
		/// Hides object.GetType with an int-returning method. Through a reference typed as this
		/// class or a subclass, GetType() gives the native type from Module1.gme; through an object
		/// reference it still gives System.Type.
		/// </summary>
		public new unsafe int GetType() {
			return (int)Module1.gme(pointer);
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_DoubleVariableDistanceExpression
	/// </summary>
	public class H_DoubleVariableDistanceExpressionPtr : H_DoubleVariableExpressionPtr {
		/// <summary>
		/// Takes a base expression pointer and casts it to the distance type inside each member, so
		/// it must only wrap an expression that really is a distance expression.
		/// </summary>
		public unsafe H_DoubleVariableDistanceExpressionPtr(H_DoubleVariableExpression* t) : base(t) {
		}

		public unsafe int FirstNodeType {
			get {
				// Module1.gmf gives the first node's slot; the getter reads that slot as a long,
				// passes it to Module1.gmd and narrows the result to int. The setter hands the
				// slot itself to SetNodeType.
				return (int)Module1.gmd(*(long*)Module1.gmf((H_DoubleVariableDistanceExpression*)pointer));
			}
			set {
				Module1.DoubleVariableExpression_SetNodeType(Module1.gmf((H_DoubleVariableDistanceExpression*)pointer), value);
			}
		}
		public unsafe int SecondNodeType {
			get {
				return (int)Module1.gmd(*(long*)Module1.gmg((H_DoubleVariableDistanceExpression*)pointer));
			}
			set {
				Module1.DoubleVariableExpression_SetNodeType(Module1.gmg((H_DoubleVariableDistanceExpression*)pointer), value);
			}
		}
		/// <summary>
		/// Lets the user pick the first node in the kernel's editor.
		/// </summary>
		public unsafe void EditFirstNode() {
			Module1.DoubleVariableExpression_EditNode(Module1.gmf((H_DoubleVariableDistanceExpression*)pointer));
		}
		/// <summary>
		/// Lets the user pick the second node in the kernel's editor.
		/// </summary>
		public unsafe void EditSecondNode() {
			Module1.DoubleVariableExpression_EditNode(Module1.gmg((H_DoubleVariableDistanceExpression*)pointer));
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_DoubleVariableAngleExpression
	/// </summary>
	public class H_DoubleVariableAngleExpressionPtr : H_DoubleVariableExpressionPtr {
		/// <summary>
		/// Same pattern as the distance wrapper, with three node slots from gmh, gmi and gmj; the
		/// pointer must really be an angle expression for the casts to hold.
		/// </summary>
		public unsafe H_DoubleVariableAngleExpressionPtr(H_DoubleVariableExpression* t) : base(t) {
		}

		public unsafe int FirstNodeType {
			get {
				return (int)Module1.gmd(*(long*)Module1.gmh((H_DoubleVariableAngleExpression*)pointer));
			}
			set {
				Module1.DoubleVariableExpression_SetNodeType(Module1.gmh((H_DoubleVariableAngleExpression*)pointer), value);
			}
		}
		public unsafe int SecondNodeType {
			get {
				return (int)Module1.gmd(*(long*)Module1.gmi((H_DoubleVariableAngleExpression*)pointer));
			}
			set {
				Module1.DoubleVariableExpression_SetNodeType(Module1.gmi((H_DoubleVariableAngleExpression*)pointer), value);
			}
		}
		/// <summary>
		/// The third node, from Module1.gmj, exists only on the angle expression.
		/// </summary>
		public unsafe int ThirdNodeType {
			get {
				return (int)Module1.gmd(*(long*)Module1.gmj((H_DoubleVariableAngleExpression*)pointer));
			}
			set {
				Module1.DoubleVariableExpression_SetNodeType(Module1.gmj((H_DoubleVariableAngleExpression*)pointer), value);
			}
		}
		/// <summary>
		/// Lets the user pick the first node in the kernel's editor.
		/// </summary>
		public unsafe void EditFirstNode() {
			Module1.DoubleVariableExpression_EditNode(Module1.gmh((H_DoubleVariableAngleExpression*)pointer));
		}
		/// <summary>
		/// Lets the user pick the second node in the kernel's editor.
		/// </summary>
		public unsafe void EditSecondNode() {
			Module1.DoubleVariableExpression_EditNode(Module1.gmi((H_DoubleVariableAngleExpression*)pointer));
		}
		/// <summary>
		/// Lets the user pick the third node in the kernel's editor.
		/// </summary>
		public unsafe void EditThirdNode() {
			Module1.DoubleVariableExpression_EditNode(Module1.gmj((H_DoubleVariableAngleExpression*)pointer));
		}
	}
	/// <summary>
	/// Objet qui encapsule un objet natif de type H_ERPExportConfig
	/// </summary>
	public class ErpExportConfigHandle {
		/// <summary>
		/// Starts null, and only a derived class can set it, since the field is protected and the
		/// constructor takes no pointer.
		/// </summary>
		protected unsafe HP_ERPExportConfig* pointer;
		public unsafe ErpExportConfigHandle() {
			pointer = null;
		}
		public virtual unsafe HP_ERPExportConfig* ToPointer() {
			return pointer;
		}
		/// <summary>
		/// On a null pointer nothing is called; otherwise Module1.gmm runs, then Module1.delete
		/// frees the object with the fixed size, and the pointer is nulled so a repeated call is
		/// harmless.
		/// </summary>
		public virtual unsafe void Release() {
			HP_ERPExportConfig* hERPExportConfig = pointer;
			if (hERPExportConfig != null) {
				Module1.gmm(hERPExportConfig);
				Module1.delete((void*)hERPExportConfig, 192ul);
			}
			pointer = null;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(ErpExportConfigHandle another) {
			return pointer == another.ToPointer();
		}
	}
}
