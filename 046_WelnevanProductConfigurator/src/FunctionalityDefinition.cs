using System;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator {
	/// <summary>
	/// ProductDefinition and Library are read through Group, so both throw NullReferenceException
	/// until Group has been assigned by internal code.
	/// </summary>
	public abstract class FunctionalityDefinition {

		#region core

		/// <summary>
		/// Creates the functionality instance for the given group.
		/// </summary>
		protected internal abstract FunctionalityInstance CreateFunctionalityInstance(FunctionalityGroupInstance group);

		#endregion

		#region implicit properties

		/// <summary>
		/// The flag identifying the type of this functionality. Can be used to distinguish what kind
		/// of functionality an instance will produce
		/// </summary>
		public FunctionalityFlags Type { get; private set; }

		#endregion

		#region derived properties

		/// <summary>
		/// The functionality group we're part of
		/// </summary>
		public FunctionalityDefinitionGroup Group { get; internal set; }

		/// <summary>
		/// The product definition we're part of, via our group
		/// </summary>
		public ProductDefinition ProductDefinition { get { return Group.ProductDefinition; } }

		/// <summary>
		/// The library we're part of, via our group
		/// </summary>
		public ProductLibrary Library { get { return Group.Library; } }

		/// <summary>
		/// Whether this functionality can be cached by the UI when it's otherwise inactive.
		/// Defaults to true.
		/// </summary>
		public virtual bool IsFunctionalityCacheable { get { return true; } }

		#endregion

		#region constructors

		/// <summary>
		/// Type is only set here; its private setter keeps it fixed for the definition's lifetime.
		/// </summary>
		public FunctionalityDefinition(FunctionalityFlags type) {
			Type = type;
		}

		#endregion

		#region virtuals

		/// <summary>
		/// Whether the given type is a dynamic type which needs to be substituted with a functionality-provided value. Base implementation returns false.
		/// </summary>
		protected internal virtual bool IsDynamicParameterType(TypeDescriptor parameterType) {
			// Returning false means no parameter type is substituted unless a subclass overrides
			// this.
			return false;
		}

		/// <summary>
		/// Creates a functionality update context for our functionality type.
		/// </summary>
		protected internal virtual FunctionalityUpdateContext CreateUpdateContext(ProductTreeUpdateContext productContext) {
			// The context is tagged with this definition's Type.
			return new FunctionalityUpdateContext(Type, productContext);
		}

		#endregion
	}
}
