namespace Welnevan.CodeGen.Abstractions.AOP
{
    /// <summary>
    /// Allows to extend a class to be generated with minimal
    /// text snippets in various places.
    /// Any adding mixin code is considered trusted and not
    /// from user input.
    /// 
    /// The mixins are merged in the "AllClassMixins"
    /// property accessor of the IClassWeaverConfiguration
    /// object in the order "base->derived"
    /// 
    /// the constraints (in where Block) are added in the order
    /// of the reverse inheritance tree "derived->base"
    /// 
    /// more stuff is added to the class in the order
    /// of the inheritance tree "base->derived"
    /// </summary>
	public interface IClassMixin
	{
		/// <summary>
		/// Gets the code snippet to be added
		/// to the inheritance list of the class.
		/// </summary>
		/// <value>The get inheritance mixin code.</value>
		string GetInheritanceMixinCode { get; }

		/// <summary>
		/// Gets the generic type constraint mixin code to be added
		/// to the where constraint list of the class.
		/// </summary>
		/// <value>The get generic type constraint mixin code.</value>
		string GetGenericTypeConstraintMixinCode { get; }

		/// <summary>
		/// Gets the class body mixin code that is added
		/// at the end of a class (outside all possibly
		/// defining namespace blocks).
		/// </summary>
		/// <value>The get class body mixin code.</value>
		string GetClassBodyMixinCode { get; }
	}
}
