/*
 * Wraps an H_OrderOriginEntity pointer, handing it out via ToPointer and comparing wrappers by
 * address; no member here releases it.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public class OrderOriginBase
	{
		protected unsafe H_OrderOriginEntity* pointer;

		public unsafe OrderOriginBase(H_OrderOriginEntity* t)
		{
			this.pointer = t;
		}

		public virtual unsafe H_OrderOriginEntity* ToPointer()
		{
			return this.pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(OrderOriginBase another)
		{
			// True only when both wrappers hold the same address.
			return this.pointer == another.ToPointer();
		}
	}
}
