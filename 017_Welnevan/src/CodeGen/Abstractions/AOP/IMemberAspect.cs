namespace Welnevan.CodeGen.Abstractions.AOP
{
	using Welnevan.CodeGen.Abstractions.TypeSystemDom;

	/// <summary>
	/// Base interface for all member aspect.
	/// (the aspect of an individual member inside a class).
	/// The member type is hardly defined with the target
	/// member kind "property", "method" or "event".
	/// </summary>
	public interface IMemberAspect
	{
		/// <summary>
		/// Gets the class mixin attatched to this member.
		/// </summary>
		/// <value>The class mixin.</value>
		IClassMixin ClassMixin { get; }

		/// <summary>
		/// Gets the code to prefix for a given member.
		/// </summary>
		/// <returns>The member prefix code.</returns>
		/// <param name="member">Member.</param>
		string GetMemberPrefixCode(TsdMember member);
	}
}
