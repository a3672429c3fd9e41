/*
 * Holds a raw H_LimitChannelDisplacement pointer for a managed wrapper. ToPointer hands it out,
 * PointersAreEquals compares wrappers by address, and Release frees it.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public class LimitChannelDisplacementBase
	{
		protected unsafe H_LimitChannelDisplacement* pointer;

		public unsafe LimitChannelDisplacementBase(H_LimitChannelDisplacement* t)
		{
			this.pointer = t;
		}

		public virtual unsafe H_LimitChannelDisplacement* ToPointer()
		{
			return this.pointer;
		}

		public virtual unsafe void Release()
		{
			GiveMe.delete(this.pointer, 32);
			// Clearing the field after the free makes ToPointer return null afterwards.
			this.pointer = null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(LimitChannelDisplacementBase another)
		{
			// another must not be null; true means both wrappers hold the same address, not equal
			// contents.
			return this.pointer == another.ToPointer();
		}
	}
}
