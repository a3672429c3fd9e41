/*
 * Exposes the value of a calculation item as a double, read from native memory through ttc and snd
 * on each access.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 123, DefaultLabel = "Cost & Hour")]
	public unsafe partial class CostHour : CalculationItemHandle
	{
		public unsafe CostHour(H_CalculationItem* t) : base(t)
		{
		}


		[ContextProperty(TranslateID = 116, DefaultLabel = "Value")]
		public double Value
		{
			get
			{
				double d = 0;
				d = Module1.snd(Module1.ttc(pointer));
				return d;
			}
		}

	}
}
