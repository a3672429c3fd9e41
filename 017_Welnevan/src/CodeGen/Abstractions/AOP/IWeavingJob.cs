namespace Welnevan.CodeGen.Abstractions.AOP
{
	using Welnevan.CodeGen.Abstractions.TypeSystemDom;
	
	/// <summary>
	/// Defines the job of weaving by defining which 
	/// types need to be weaved and using which
	/// weaver configuration it will be done.
	/// 
	/// This object is created in the Endohost Project
	/// and passed to the GenWin process.
	/// </summary>
	public interface IWeavingJob
	{
		/// <summary>
		/// Called by GenWin to differentiate weaveable classes from
		/// those which are left untouched.
		/// </summary>
		/// <returns>The need weave type.</returns>
		/// <param name="type">Type.</param>
		bool NeedWeaveType(TsdType type);

		/// <summary>
		/// Gets the type specific weaver configuration.
		/// </summary>
		/// <returns>The type.</returns>
		/// <param name="type">Type.</param>
		IClassWeaverConfig GetTypeWeaverConfig(TsdType type);
	}
}
