/*
 * Keeps a native part pointer for managed wrappers, returning it through ToPointer and treating
 * two wrappers as equal when they hold the same address, even if they are different objects.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet {
	public unsafe partial class PartHandle {
		protected H_Part* pointer;

		#region Constructeur
		public unsafe PartHandle(H_Part* t) {
			pointer = t;
		}
		#endregion Constructeur

		public virtual H_Part* ToPointer() {
			return pointer;
		}

		/// <summary>
		/// Compare 2 pointeurs
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PointersAreEquals(PartHandle another) {
			return pointer == another.ToPointer();
		}
	}
}
