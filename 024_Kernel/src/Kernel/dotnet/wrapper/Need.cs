/*
 * Exposes cutting settings of the need. Every getter reads from the instance returned by
 * H_Need_GetInstance, not from the pointer this wrapper holds through NeedBase. As a result, all
 * Need objects report the same values, whatever pointer each was built with.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 118, DefaultLabel = "Need")]
	public partial class Need : Kernel.dotnet.NeedBase
	{
		public unsafe Need(H_Need* t) : base(t)
		{
		}

		private List<Machine> _machines;

		[ContextProperty(TranslateID = 481, DefaultLabel = "Cut Thickness")]
		public unsafe double CutThickness
		{
			get
			{
				return H_Need_Property29(H_Need_GetInstance());
			}
		}

		[ContextProperty(TranslateID = 482, DefaultLabel = "End Loss")]
		public unsafe double EndLoss
		{
			get
			{
				return H_Need_Property30(H_Need_GetInstance());
			}
		}

		[ContextProperty(TranslateID = 483, DefaultLabel = "Bending Surcharge")]
		public unsafe double BendingSurcharge
		{
			get
			{
				return H_Need_Property39(H_Need_GetInstance());
			}
		}

		[ContextProperty(TranslateID = 484, DefaultLabel = "Is External Cutting Length")]
		public unsafe bool IsExternalCuttingLength
		{
			get
			{
				// Any nonzero native value reads as true; OrderCuttingLengthASC uses the same
				// rule.
				return H_Need_Property34(H_Need_GetInstance()) != 0;
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Order Cutting Length by ASC")]
		public unsafe bool OrderCuttingLengthASC
		{
			get
			{
				return H_Need_Property33(H_Need_GetInstance()) != 0;
			}
		}
	}
}
