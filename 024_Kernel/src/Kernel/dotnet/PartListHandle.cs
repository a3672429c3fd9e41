using System.Runtime.InteropServices;

namespace Kernel.dotnet {
	/// <summary>
	/// Wrapper over a native part list pointer; its Release frees nothing, the list belongs to its
	/// job item.
	/// </summary>
	public unsafe class PartListHandle {
		protected H_PartList* pointer;

		#region Constructeur
		public unsafe PartListHandle(H_PartList* t) {
			pointer = t;
		}
		#endregion Constructeur

		public virtual H_PartList* ToPointer() {
			return pointer;
		}

		public virtual void Release() {
		}

		/// <summary>
		/// Compare 2 pointeurs
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PointersAreEquals(PartListHandle another) {
			// Equal only when both wrappers hold the same native address.
			return pointer == another.ToPointer();
		}
	}
}
