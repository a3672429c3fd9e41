/*
 * Exposes the ID, type, absolute and relative values of a native H_LimitChannelDisplacement. Each
 * access reads through the pointer held by LimitChannelDisplacementBase. Nothing is cached, so
 * every read must happen before Release clears that pointer.
 */
using System;

namespace Kernel.dotnet.wrapper
{
	/// <summary>
	/// Wrapper on the H_LimitChannelDisplacement pointer
	/// </summary>
	[ContextClass(TranslateID = 467, DefaultLabel = "Limit Channel Displacement")]
	public partial class LimitChannelDisplacement : Kernel.dotnet.LimitChannelDisplacementBase
	{
		public unsafe LimitChannelDisplacement(H_LimitChannelDisplacement* t) : base(t)
		{
		}

		[ContextProperty(TranslateID = 129, DefaultLabel = "ID")]
		public unsafe int ID
		{
			get
			{
				return H_LimitChannelDisplacement_Property1(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
		public unsafe LimitChannelDisplacementType Type
		{
			get
			{
				// Returned without a cast, so the native getter already yields
				// LimitChannelDisplacementType.
				return H_LimitChannelDisplacement_Property2(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 468, DefaultLabel = "Absolute")]
		public unsafe double Absolute
		{
			get
			{
				return H_LimitChannelDisplacement_Property3(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 469, DefaultLabel = "Relative")]
		public unsafe int Relative
		{
			get
			{
				return H_LimitChannelDisplacement_Property4(this.pointer);
			}
		}
	}
}
