/*
 * Exposes the completeness and batch number of a native H_OrderOriginEntity through the pointer
 * held by OrderOriginBase, read live on every access.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.wrapper
{
	/// <summary>
	/// Wrapper on the H_OrderOriginEntity pointer
	/// </summary>
	[ContextClass(TranslateID = 917, DefaultLabel = "Order origin")]
	public partial class OrderOrigin : Kernel.dotnet.OrderOriginBase
	{
		public unsafe OrderOrigin(H_OrderOriginEntity* t) : base(t)
		{
		}

		private List<string> _jobItems;

		[ContextProperty(TranslateID = 918, DefaultLabel = "Is Complete?")]
		public unsafe bool IsComplete
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Only the value 1 counts as complete; 0 or any other value gives false.
				return H_OrderOriginEntity_Property1((H_OrderOriginEntity*)this.pointer) == 1;
			}
		}

		[ContextProperty(TranslateID = 919, DefaultLabel = "Batch number")]
		public unsafe int BatchNumber
		{
			get
			{
				return H_OrderOriginEntity_Property2(this.pointer);
			}
		}
	}
}
