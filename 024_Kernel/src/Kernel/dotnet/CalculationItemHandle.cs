/*
 * Wraps a native calculation item pointer so managed code can pass it back to native calls, free
 * it once through Release, and compare two wrappers by the address they hold rather than by object
 * reference.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet {
	public unsafe class CalculationItemHandle {
		protected H_CalculationItem* pointer;

		#region Constructeur
		public unsafe CalculationItemHandle(H_CalculationItem* t) {
			pointer = t;
		}
		#endregion Constructeur

		public virtual H_CalculationItem* ToPointer() {
			return pointer;
		}

		#region Destructeurs
		/// <summary>
		/// Désalloue la mémoire de la C++ du pointeur
		/// </summary>
		public virtual void Release() {
			H_CalculationItem* p = pointer;
			if ((p != null)) {
				Module1.slx(p);
				// The field is nulled afterwards, so a second Release skips both native calls.
				Module1.delete(p, ((ulong) 304));
			}
			pointer = null;
		}
		#endregion Destructeurs

		/// <summary>
		/// Compare 2 pointeurs
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PointersAreEquals(CalculationItemHandle another) {
			return pointer == another.ToPointer();
		}
	}
}
