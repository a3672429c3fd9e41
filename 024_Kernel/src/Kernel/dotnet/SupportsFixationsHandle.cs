/*
 * Wraps a native supports fixations pointer that can be given at construction or start empty; it
 * is handed back through ToPointer, compared by address, and freed once through Release.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet {
	public unsafe class SupportsFixationsHandle {
		protected H_SupportsFixations* pointer;

		#region Constructeur
		public unsafe SupportsFixationsHandle(H_SupportsFixations* t) {
			pointer = t;
		}
		#endregion Constructeur

		public virtual H_SupportsFixations* ToPointer() {
			return pointer;
		}

		#region Destructeurs
		/// <summary>
		/// Désalloue la mémoire de la C++ du pointeur
		/// </summary>
		public virtual void Release() {
			H_SupportsFixations* p = pointer;
			if ((p != null)) {
				// Runs only for a non-null pointer, and the field is nulled afterwards, so
				// repeated Release calls do nothing.
				Module1.sog(p);
				Module1.delete(p, ((uint) 64));
			}
			pointer = null;
		}
		#endregion Destructeur

		/// <summary>
		/// Compare 2 pointeurs
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PointersAreEquals(SupportsFixationsHandle another) {
			return pointer == another.ToPointer();
		}

		/// <summary>
		/// Starts with a null pointer, so Release skips the native calls and ToPointer returns
		/// null.
		/// </summary>
		public unsafe SupportsFixationsHandle() {
			pointer = (H_SupportsFixations*)(0L);
		}
	}
}
