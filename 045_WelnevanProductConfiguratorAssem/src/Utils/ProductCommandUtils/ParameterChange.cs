/*
 * Describes one pending value for a parameter of a product, looking up the parameter and its
 * current value through the ProductReference on every access.
 */
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	public class ParameterChange
	{
		private ParameterReference _parameterReference;

		public ProductReference ProductReference
		{
			get { return _parameterReference.ProductReference; }
		}

		public NamedParameterIndex Index
		{
			get { return _parameterReference.Index; }
		}

		public object NewValue { get; set; }

		internal ParameterChange(ParameterReference parameterReference)
		{
			_parameterReference = parameterReference;
		}

		public ParameterInstance Parameter
		{
			get { return ProductReference.Parameters[Index.Name]; }
		}

		public object CurrentValue
		{
			get
			{
				// Reads by the full index, whereas Parameter looks up by Index.Name only.
				return ProductReference.Parameters[Index];
			}
		}
	}
}
