/*
 * Exposes a native part to the context system, reading its properties from native memory on each
 * access, and releases its supplier address wrapper before the base release.
 */
namespace Kernel.dotnet.wrapper
{
	using System;

	[ContextClass(TranslateID = 556, DefaultLabel = "Part")]
	public unsafe partial class Part : PartHandle
	{
		private Address _supplierAddress;

		[ContextProperty(TranslateID = 558, DefaultLabel = "Part Type")]
		public PartType Type
		{
			get
			{
				return (PartType)Module1.tqa(pointer);
			}
		}
		[ContextProperty(TranslateID = 559, DefaultLabel = "Application Purpose")]
		public int ApplicationPurpose
		{
			get
			{
				return Module1.tqd(pointer);
			}
		}
		[ContextProperty(TranslateID = 68, DefaultLabel = "Has to be printed?")]
		public bool HasToBePrinted
		{
			get
			{
				// Only exactly 1 reads as true.
				return Module1.tqc(pointer) == 1;
			}
		}
		[ContextProperty(TranslateID = 815, DefaultLabel = "Depth")]
		public int Depth
		{
			get
			{
				return Module1.tqb(pointer);
			}
		}

		public virtual void ReleaseComponents()
		{
			Address supplierAddress = _supplierAddress;
			if (supplierAddress != null)
			{
				supplierAddress.Release();
			}
		}

		public override void Release()
		{
			// Components are released before base.Release, and a null supplier address is skipped.
			ReleaseComponents();
			base.Release();
		}
	}
}
