using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils
{
	/// <summary>
	/// Every ProductInstance has a ParameterInstanceCollection.
	/// With a ParameterSnapShot two ParameterInstances are tracked:
	/// One is kept "pristine" and is used to restore the state which was before of updating the parameter. 
	/// The other one is used to track the changes.
	/// ParameterSnapShot are pooled in FixedProductChangeData
	/// </summary>
	internal class ParameterSnapshot
	{
		public ParameterInstance Original { get; private set;}
		public ParameterInstance Updated { get; private set; }

		public ParameterSnapshot(ParameterInstance parameter)
		{
			Original = DuplicationContext.DuplicateSingle(parameter);
			Updated = DuplicationContext.DuplicateSingle(parameter);
		}

	}
}
