/*
 * Flag set of per-product attributes: None is 0, and All combines Activable (1) and Selectable (2)
 * into 3.
 */
using System;
using Welnevan.MathF;
using Welnevan.ProductModeling;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator
{
	[Flags]
	public enum ProductAttributes
	{
		None = 0,
		Activable = 1,
		Selectable = 2,
		All = Activable | Selectable
	}
}
