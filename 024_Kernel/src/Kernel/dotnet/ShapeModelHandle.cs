/*
 * Keeps a native shape model pointer for managed wrappers, exposing it through ToPointer and
 * comparing two wrappers by held address; nothing here frees it.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet {
	public unsafe class ShapeModelHandle {
		protected H_ShapeModel* pointer;

		#region Constructeur
		public unsafe ShapeModelHandle(H_ShapeModel* t) {
			pointer = t;
		}
		#endregion Constructeur

		public virtual H_ShapeModel* ToPointer() {
			return pointer;
		}

		/// <summary>
		/// Compare 2 pointeurs
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool PointersAreEquals(ShapeModelHandle another) {
			return pointer == another.ToPointer();
		}
	}
}
