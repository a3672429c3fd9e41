/*
 * Keeps a native surface finish pointer, returning it through ToPointer and comparing wrappers by
 * held address; no method here frees it.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet {
	public unsafe class SurfaceFinishHandle {
		protected HM_SurfaceFinish* pointer;

		public virtual HM_SurfaceFinish* ToPointer() {
			return pointer;
		}

		/// <summary>
		/// Compare 2 pointeurs
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PointersAreEquals(SurfaceFinishHandle another) {
			return pointer == another.ToPointer();
		}

		#region Constructeur
		public unsafe SurfaceFinishHandle(HM_SurfaceFinish* t) {
			pointer = t;
		}
		#endregion Constructeur
	}
}
