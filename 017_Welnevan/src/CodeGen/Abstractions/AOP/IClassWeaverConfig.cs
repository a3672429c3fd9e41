namespace Welnevan.CodeGen.Abstractions.AOP
{
	using Welnevan.CodeGen.Abstractions.TypeSystemDom;

	/// <summary>
	/// Configuration object that controls the weaving process
	/// on a class-by-class level initialized by an <see cref="IWeavingJob"/> instance.
	/// 
	/// it contains the Class mixin and a dictionary
	/// for every possible member contribution that is encountered.
	/// 
	/// Throughout all member kinds (functions / properties / events)
	/// methods outside the current member are are available in all cases
	/// marked with "Print Statement easily added by a dictionary method
	/// possible".
	/// </summary>
	public interface IClassWeaverConfig
	{
		/// <summary>
		/// Gets all class mixins
		/// </summary>
		/// <value>All class mixins.</value>
		IClassMixin[] AllClassMixins { get; }

		/// <summary>
		/// Gets the member to be used aspect for a given member.
		/// if no derived aspect is available.
		/// 
		/// If no "derived" member is available to a member,
		/// the default behaviuor will be used, a member aspect that
		/// doesn't add anything to the defalt output.
		/// </summary>
		/// <returns>The aspect for.</returns>
		/// <param name="member">Member.</param>
		IMemberAspect GetAspectFor(TsdMember member);
	}
}
