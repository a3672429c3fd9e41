namespace Castle.DynamicProxy
{
	using System;
	using System.CodeDom;

	using System.Reflection.Emit;


	/// <summary>
	/// Allows to customize how to reassemble attributes
	/// </summary>
	public interface IAttributeDisassembler
	{
		/// <summary>
		/// Turns an attribute instance into a builder that can reapply it to emitted types.
		/// </summary>
		CustomAttributeBuilder Disassemble(Attribute attribute);
	}
}
