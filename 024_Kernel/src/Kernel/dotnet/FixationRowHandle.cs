/*
 * Holds a native fixation row pointer for managed code: ToPointer hands it back, PointersAreEquals
 * compares addresses, and Release frees it through Module1.delete and then clears the field.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet {
	public unsafe class FixationRowHandle {
		protected H_SupportsFixationRow* pointer;

		#region Constructeur
		public unsafe FixationRowHandle(H_SupportsFixationRow* t) {
			pointer = t;
		}
		#endregion Constructeur

		public virtual H_SupportsFixationRow* ToPointer() {
			return pointer;
		}

		#region Destructeurs
		/// <summary>
		/// Désalloue la mémoire de la C++ du pointeur
		/// </summary>
		public virtual void Release() {
			Module1.delete(pointer, ((uint) 32));
			// Cleared after the delete so ToPointer returns null from then on.
			pointer = null;
		}
		#endregion Destructeur

		/// <summary>
		/// Compare 2 pointeurs
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PointersAreEquals(FixationRowHandle another) {
			return pointer == another.ToPointer();
		}
	}
}
