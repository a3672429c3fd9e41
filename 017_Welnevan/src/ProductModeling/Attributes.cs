/*
 * Declares the attributes that mark product-model classes, properties and methods for definition
 * building and code generation, plus a few helpers that read or use them. The class trait
 * attributes form an inheritance chain in which each Traits override ORs its flag onto
 * base.Traits: ProductComponentAttribute yields ComplexValue, ProductEntityAttribute adds Entity,
 * and AggregateRootAttribute adds AggregateRootBaseClass. CustomEnumeratorAttribute and
 * CustomQueryAttribute do not run queries; they build C# source text from variable names that the
 * caller passes in. CompositePropertyAttributeHelpers uses reflection to collect owner names from
 * a type's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Welnevan.CodeGen.Abstractions.TypeSystemDom;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling
{
	#region DefinitionBuilderAttributes

	/// <summary>
	/// Both default-value attributes below derive from this marker, so a reflection lookup for this
	/// type also returns either of them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class InitDefinitionDefaultAttribute : System.Attribute { }

	[AttributeUsage(AttributeTargets.Property)]
	public class DefaultValueIsFirstElementOfEnumerablePropertyAttribute : InitDefinitionDefaultAttribute
	{
		public bool AllowEmptyCollection { get; }
		public string PropertyName { get; }
		/// <summary>
		/// Only stores its arguments; allowEmptyCollection stays true unless the caller passes
		/// false.
		/// </summary>
		public DefaultValueIsFirstElementOfEnumerablePropertyAttribute(string propertyName, bool allowEmptyCollection = true)
		{
			PropertyName = propertyName;
			AllowEmptyCollection = allowEmptyCollection;
		}
	}

	/// <summary>
	/// Each public constructor turns its argument into C# literal source text in DefaultValueStr.
	/// For example, true gives "true", 2.5 gives "2.5" with a dot in every culture because of
	/// InvariantCulture, and abc gives "abc" wrapped in double quotes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DefaultValueIsCompileTimeConstantAttribute : InitDefinitionDefaultAttribute
	{
		public string DefaultValueStr { get; }

		public DefaultValueIsCompileTimeConstantAttribute(bool logical)
			: this(logical ? "true" : "false", 0) { }
		public DefaultValueIsCompileTimeConstantAttribute(int number)
			: this(number.ToString(System.Globalization.CultureInfo.InvariantCulture), 0) { }
		public DefaultValueIsCompileTimeConstantAttribute(float number)
			: this(number.ToString(System.Globalization.CultureInfo.InvariantCulture), 0) { }
		public DefaultValueIsCompileTimeConstantAttribute(double number)
			: this(number.ToString(System.Globalization.CultureInfo.InvariantCulture), 0) { }
		public DefaultValueIsCompileTimeConstantAttribute(string str)
			: this("\"" + str + "\"", 0) { }

		/// <summary>
		/// The unused int parameter gives this constructor a different signature from the public
		/// string constructor, so the chained calls can pass text that has already been formatted
		/// without quoting it again.
		/// </summary>
		private DefaultValueIsCompileTimeConstantAttribute(string defaultValueStr, int dummy)
		{
			DefaultValueStr = defaultValueStr;
		}
	}

	[AttributeUsage( AttributeTargets.Property )]
	public class RequiredAttribute : System.Attribute { }

	/// <summary>
	/// Has no AttributeUsage, so it takes the default usage: any target, one per member.
	/// </summary>
	public class ReservedEntitiesAttribute : System.Attribute
	{
		public string TypeName { get; }
		public ReservedEntitiesAttribute(string typeName)
		{
			TypeName = typeName;
		}
	}

	#endregion

	#region AggregateRootAttribute
	[AttributeUsage(AttributeTargets.Class)]
	public class AggregateRootAttribute : ProductEntityAttribute
	{
		/// <summary>
		/// With the inherited chain this returns ComplexValue | Entity | AggregateRootBaseClass.
		/// </summary>
		public override ClassTraits Traits
		{
			get
			{
				return base.Traits | ClassTraits.AggregateRootBaseClass;
			}
		}
		public bool Transient { get; }
		/// <summary>
		/// Transient is false unless true is passed.
		/// </summary>
		public AggregateRootAttribute(bool transient = false)
		{
			Transient = transient;
		}
	}
	#endregion

	#region CompositePropertyAttribute
	[AttributeUsage(AttributeTargets.Property)]
	public class CompositePropertyAttribute : System.Attribute
	{
		public string CompositePropertyOwnerName { get; }

		public string ChildPropertyName { get; }
		/// <summary>
		/// ChildPropertyName stays null when only the owner name is given.
		/// </summary>
		public CompositePropertyAttribute(String compositePropertyOwnerName, String childPropertyName = null)
		{
			CompositePropertyOwnerName = compositePropertyOwnerName;
			ChildPropertyName = childPropertyName;
		}
	}

	public static class CompositePropertyAttributeHelpers
	{
		/// <summary>
		/// Collects the distinct CompositePropertyOwnerName values across the public properties
		/// returned by GetProperties(), with inherited attributes included. The HashSet merges
		/// repeats, so two properties that name owner "Size" give one entry. A null type gives an
		/// empty set.
		/// </summary>
		public static IEnumerable<string> GetCompositePropertyAttributeOwner(Type classType)
		{
			HashSet<string> ownerSet = new HashSet<string>();

			if (classType == null)
				return ownerSet;

			var properties = classType.GetProperties();
			foreach (var p in properties)
			{
				var attributes = p.GetCustomAttributes(true);

				// get owner types of "compositePropertyAttribute"
				ownerSet.UnionWith(attributes.OfType<CompositePropertyAttribute>().Select(ownerAttr => ownerAttr.CompositePropertyOwnerName));
			}

			return ownerSet;
		}

		/// <summary>
		/// Builds the full owner set and returns true when it holds at least one name.
		/// </summary>
		public static bool HasCompositePropertyAttribute(Type classType) => GetCompositePropertyAttributeOwner(classType).Any();
	}
	#endregion

	#region ProductComponentAttribute

	public class HandwrittenProductComponentAttribute : ProductComponentAttribute
	{
		public override ClassTraits Traits
		{
			get
			{
				return base.Traits | ClassTraits.Handwritten;
			}
		}
	}
	#endregion

	#region Behavior Attributes

	/// <summary>
	/// Subclasses return C# expression text for generated code, not values. The override expression
	/// is an empty string unless a subclass replaces it.
	/// </summary>
	public abstract class CustomSourceAttributeBase : Attribute
	{
		public abstract string GetEntitySelectorExpression(TsdType ownerType, string ctxVarName, string productVarName, string idVarName);
		public abstract string GetCustomSourceChoicesExpression(TsdType ownerType, string ctxVarName, string productVarName);
		public virtual string GetCustomEntitySourceEnumeratorOverrideExpression() => "";
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public class CustomEnumeratorAttribute : CustomSourceAttributeBase
	{
		public string ChoiceEnumerator { get; }

		public CustomEnumeratorAttribute(string choiceEnumerator)
		{
			ChoiceEnumerator = choiceEnumerator;
		}

		/// <summary>
		/// For ChoiceEnumerator "Items" this yields: protected override string
		/// CustomEntitySourceEnumerator =&gt; "Items";
		/// </summary>
		public override string GetCustomEntitySourceEnumeratorOverrideExpression() => "protected override string CustomEntitySourceEnumerator => \"" + ChoiceEnumerator +"\";";

		/// <summary>
		/// With product "prod", context "ctx", id "id" and a method GetItems that takes parameters,
		/// this yields prod.GetItems(ctx).FirstOrDefault(p =&gt; …ProxyTools.GetIdSafe (ctx, p) ==
		/// id).
		/// </summary>
		public override string GetEntitySelectorExpression(TsdType ownerType, string ctxVarName, string productVarName, string idVarName)
		{
			var memberExp = GetMemberExpression(ownerType, ctxVarName);
			return productVarName + "." + memberExp + ".FirstOrDefault(p => " + ProxyTools_GetIdSafe(ctxVarName, "p") + " == " + idVarName + ")";
		}

		/// <summary>
		/// Maps each element to its stub through GetEntityStubSafe and drops null stubs, for
		/// example prod.Items.Select(p =&gt; …GetEntityStubSafe (ctx, p)).Where(s =&gt; s != null).
		/// </summary>
		public override string GetCustomSourceChoicesExpression(TsdType ownerType, string ctxVarName, string productVarName)
		{
			var memberExp = GetMemberExpression(ownerType, ctxVarName);
			return productVarName + "." + memberExp + ".Select(p => " + ProxyTools_GetEntityStubSafe(ctxVarName, "p") + ").Where(s => s != null)";
		}

		/// <summary>
		/// Expects FindMember to locate ChoiceEnumerator on ownerType. A method with any parameters
		/// is called with the context variable, a parameterless method gets "()", and any other
		/// member is used as a plain member access.
		/// </summary>
		private string GetMemberExpression(TsdType ownerType, string ctxVarName)
		{
			var method = ownerType.FindMember(ChoiceEnumerator);
			var exp = ChoiceEnumerator;
			if (method.IsMethod)
			{
				if (((TsdMethod)method).Parameters.Any())
				{
					exp += "(" + ctxVarName + ")";
				}
				else
				{
					exp += "()";
				}
			}

			return exp;
		}

		/// <summary>
		/// Embeds the namespace-qualified type name, so the generated code does not depend on a
		/// using directive.
		/// </summary>
		private static string ProxyTools_GetIdSafe(string ctx, string p) => (typeof(ProxyTools).FullName + ".GetIdSafe (" + ctx + ", " + p + ")");

		private static string ProxyTools_GetEntityStubSafe(string ctx, string p) => (typeof(ProxyTools).FullName + ".GetEntityStubSafe (" + ctx + ", " + p + ")");
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public class CustomQueryAttribute : CustomEnumeratorAttribute
	{
		public string EntitySelector { get; }

		public CustomQueryAttribute(string choiceEnumerator, string entitySelector)
			: base(choiceEnumerator)
		{
			EntitySelector = entitySelector;
		}

		/// <summary>
		/// Ignores ownerType and calls EntitySelector directly, for example prod.FindItem(ctx, id).
		/// The choices expression still comes from the base class through ChoiceEnumerator.
		/// </summary>
		public override string GetEntitySelectorExpression(TsdType ownerType, string ctxVarName, string productVarName, string idVarName)
		{
			var eqSelector = productVarName + "." + EntitySelector + "(" + ctxVarName + ", " + idVarName + ")";
			return eqSelector;
		}
	}

	[AttributeUsage( AttributeTargets.Method )]
	public class CopyToExtensionAttribute : Attribute
	{
	}

	#endregion

	#region BaseProductModelAttributes

	[AttributeUsage( AttributeTargets.Property )]
	public class DisplayNameAttribute : System.Attribute
	{
	}

	#endregion

	#region ExecutionMethodAttributes

	public abstract class ExecutionMethodAttribute : System.Attribute 
	{
	}

	[AttributeUsage(System.AttributeTargets.Method)]
	public class ConstructAttribute : ExecutionMethodAttribute
	{
		public string[] Properties { get; }

		/// <summary>
		/// When no names are passed, params gives an empty array, not null.
		/// </summary>
		public ConstructAttribute(params string[] properties)
		{
			Properties = properties;
		}
	}
	[AttributeUsage(System.AttributeTargets.Method)]
	public class InitDefaultsAttribute : ExecutionMethodAttribute { }
	[AttributeUsage(System.AttributeTargets.Method)]
	public class ExecuteAttribute : ExecutionMethodAttribute { }

	#endregion

	#region  ClassAttributes

	[AttributeUsage(System.AttributeTargets.Class)]
	public class AutoGenerateStubAttribute : System.Attribute
	{
		public StubTraits Traits { get; }

		/// <summary>
		/// The parameterless form means StubTraits.None.
		/// </summary>
		public AutoGenerateStubAttribute() : this(StubTraits.None) { }
		public AutoGenerateStubAttribute(StubTraits traits)
		{
			Traits = traits;
		}
	}
	[AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property)]
	public class HiddenAttribute : System.Attribute { }
	[AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property)]
	public class ImmutableAttribute : System.Attribute { }
	[AttributeUsage( AttributeTargets.Property )]
	public class ParameterAttribute : System.Attribute { }

	[AttributeUsage( AttributeTargets.Class )]
	public class ProductComponentAttribute : TraitOwnerAttributeBase
	{
		/// <summary>
		/// Returns the constant ComplexValue. IsEntity and IsHandwritten read the virtual Traits,
		/// so they also see the flags that subclasses add, such as Entity on
		/// ProductEntityAttribute.
		/// </summary>
		public override ClassTraits Traits
		{
			get
			{
				return ClassTraits.ComplexValue;
			}
		}
		public bool IsEntity => Traits.HasAny(ClassTraits.Entity);
		public bool IsHandwritten => Traits.HasAny(ClassTraits.Handwritten);
	}

	/// <summary>
	/// Lies outside the component chain and carries only EnableCaching. With no AttributeUsage it
	/// can go on any target.
	/// </summary>
	public class EnableCachingAttribute : TraitOwnerAttributeBase
	{
		public override ClassTraits Traits => ClassTraits.EnableCaching;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ProductEntityAttribute : ProductComponentAttribute
	{
		public override ClassTraits Traits
		{
			get
			{
				return base.Traits | ClassTraits.Entity;
			}
		}
	}
	#endregion

	#region MemberAttributes

	[AttributeUsage( AttributeTargets.Property )]
	public class ScriptAttribute : System.Attribute { }

	[AttributeUsage( AttributeTargets.Property )]
	public class StubMemberAttribute : System.Attribute { }
	[AttributeUsage( AttributeTargets.Property )]
	public class StubIconAttribute : StubMemberAttribute { }

	[AttributeUsage( AttributeTargets.Property )]
	public class SyncIdAttribute : System.Attribute { }

	#endregion

	#region Trait Attributes
	/// <summary>
	/// Gives each subclass one Traits flag value that can be read through this shared base type.
	/// </summary>
	public abstract class TraitOwnerAttributeBase : Attribute
	{
		public abstract ClassTraits Traits { get; }
	}
	#endregion

	#region ValueOptions
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class ValueOptionsAttribute : Attribute
	{
		public ValueOptionKind[] Options { get; }
		/// <summary>
		/// When no options are passed, params gives an empty array.
		/// </summary>
		public ValueOptionsAttribute(params ValueOptionKind[] options)
		{
			Options = options;
		}
	}

	#endregion
}
