/*
 * Owns an H_Need pointer for the Need wrapper. It compares wrappers by address, and in Release it
 * calls the native release before freeing and clearing the pointer.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public partial class NeedBase
	{
		protected unsafe H_Need* pointer;

		public unsafe NeedBase(H_Need* t)
		{
			this.pointer = t;
		}

		public virtual unsafe H_Need* ToPointer()
		{
			return this.pointer;
		}

		public virtual unsafe void Release()
		{
			H_Need* hNeedPointer = this.pointer;
			// Already-released wrappers skip both calls, so a repeated Release only re-clears the
			// field.
			if (hNeedPointer != null)
			{
				H_Need_Release(hNeedPointer);
				GiveMe.delete(hNeedPointer, 1752);
			}
			this.pointer = null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(NeedBase another)
		{
			return this.pointer == another.ToPointer();
		}
	}
}
