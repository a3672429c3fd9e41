/*
 * Owns an H_VelranexVersion pointer. ToPointer exposes it, PointersAreEquals compares addresses,
 * and Release runs H_VelranexVersion_Release, frees the memory and clears the field.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public partial class VelranexVersionBase
	{
		protected unsafe H_VelranexVersion* pointer;

		public unsafe VelranexVersionBase(H_VelranexVersion* t)
		{
			this.pointer = t;
		}

		public virtual unsafe H_VelranexVersion* ToPointer()
		{
			return this.pointer;
		}

		public virtual unsafe void Release()
		{
			H_VelranexVersion* hVelranexVersionPointer = this.pointer;
			if (hVelranexVersionPointer != null)
			{
				// The native release runs before the free, so it still works on live memory.
				H_VelranexVersion_Release(hVelranexVersionPointer);
				GiveMe.delete(hVelranexVersionPointer, 704);
			}
			this.pointer = null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(VelranexVersionBase another)
		{
			return this.pointer == another.ToPointer();
		}
	}
}
