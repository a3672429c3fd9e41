using Welnevan.CodeGen.Abstractions.TypeSystemDom;

namespace Welnevan.CodeGen.Abstractions.AOP
{
	/// <summary>
	/// Property aspect used inside the CompleteProperyBody
	/// A non-readonly (getter-only) property which - when encountered -
	/// is ignored by the weaver - as it is already a fully defined 
	/// aspect oriented property (accessed through a complete access method)
	/// </summary>
	public interface IPropertyAspect : IMemberAspect
	{
		/// <summary>
		/// Gets the property getter code.
		/// provided in the CompleteProperty
		/// at the very top, but inside "get"
		/// </summary>
		/// <returns>The property getter code.</returns>
		/// <param name="property">Property.</param>
		string GetPropertyGetterCode(TsdProperty property);

		/// <summary>
		/// Gets the property setter code.
		/// provided in the CompleteProperty
		/// at the very top, but inside "set"
		/// </summary>
		/// <returns>The property setter code.</returns>
		/// <param name="property">Property.</param>
		string GetPropertySetterCode(TsdProperty property);
	}
}
