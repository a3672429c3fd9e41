/*
 * Plain settable holder for a name and internal and external pressure values, shown through the
 * context-property system. It has no native pointer, and its setters store what they are given
 * unchanged, including null names and negative pressures.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 476, DefaultLabel = "Manual Value")]
	public class ManualValue
	{
		private string _name;

		private double _internalPressure;

		private double _externalPressure;

		[ContextProperty(TranslateID = 52, DefaultLabel = "Name")]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		[ContextProperty(TranslateID = 910, DefaultLabel = "Internal Pressure (N/m²)")]
		public double InternalPressure
		{
			get
			{
				return this._internalPressure;
			}
			set
			{
				this._internalPressure = value;
			}
		}

		[ContextProperty(TranslateID = 911, DefaultLabel = "External Pressure (N/m²)")]
		public double ExternalPressure
		{
			get
			{
				return this._externalPressure;
			}
			set
			{
				this._externalPressure = value;
			}
		}
	}
}
