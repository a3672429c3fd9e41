/*
 * Wraps an H_OrderArticle pointer, returning it through ToPointer and comparing two wrappers by
 * address; this class itself frees nothing.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public class OrderArticleBase
	{
		protected unsafe H_OrderArticle* pointer;

		public unsafe OrderArticleBase(H_OrderArticle* t)
		{
			this.pointer = t;
		}

		public virtual unsafe H_OrderArticle* ToPointer()
		{
			return this.pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool PointersAreEquals(OrderArticleBase another)
		{
			return this.pointer == another.ToPointer();
		}
	}
}
