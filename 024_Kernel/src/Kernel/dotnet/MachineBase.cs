/*
 * Owns an H_Machine pointer for the Machine wrapper. PointersAreEquals compares wrappers by
 * address, and Release runs the native release, frees the memory, then clears the field.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public partial class MachineBase
	{
		protected unsafe H_Machine* pointer;

		public virtual unsafe H_Machine* ToPointer()
		{
			return this.pointer;
		}

		public virtual unsafe void Release()
		{
			H_Machine* hMachinePointer = this.pointer;
			// A second Release finds the field already null, so it only clears it again.
			if (hMachinePointer != null)
			{
				H_Machine_Release(hMachinePointer);
				GiveMe.delete(hMachinePointer, 808);
			}
			this.pointer = null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(MachineBase another)
		{
			return this.pointer == another.ToPointer();
		}

		public unsafe MachineBase(H_Machine* t)
		{
			this.pointer = t;
		}
	}
}
