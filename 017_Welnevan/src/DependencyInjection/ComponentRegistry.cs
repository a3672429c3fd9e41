/*
 * Collects the assemblies and single types that make up a component set, then exposes their types
 * for scanning, with caller-supplied filters removing types. Every Register method returns the
 * registry for chaining and throws once FinalizeRegistration has closed it. Types and the queries
 * built on it are recomputed from the current sets and filters on each enumeration, so nothing is
 * cached between calls.
 */
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling;
using Welnevan.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Welnevan.DependencyInjection
{
	public class ComponentRegistry
	{
		/// <summary>
		/// Set only by FinalizeRegistration, and nothing clears it, so a closed registry stays
		/// closed.
		/// </summary>
		private bool _registrationClosed;
		/// <summary>
		/// A type is dropped from Types as soon as any one of these returns true for it.
		/// </summary>
		private readonly List<Predicate<Type>> _typeExclusionFilters = new List<Predicate<Type>>();
		private readonly HashSet<Assembly> _assemblies = new HashSet<Assembly>();
		/// <summary>
		/// Unlike a registered assembly, a standalone type adds only itself to Types, not the other
		/// types of its assembly.
		/// </summary>
		private readonly HashSet<Type> _standaloneTypes = new HashSet<Type>();

		public ComponentRegistry(IEnumerable<Assembly> assemblies)
		{
			foreach (var assembly in assemblies)
				RegisterAssembly(assembly);
		}

		public ComponentRegistry(params Assembly[] assemblies)
			: this(assemblies.Distinct())
		{
		}

		public static ComponentRegistry ForAssembliesOf<T1>()
		{
			return new ComponentRegistry(typeof(T1).Assembly);
		}

		public static ComponentRegistry ForAssembliesOf<T1, T2>()
		{
			return new ComponentRegistry(typeof(T1).Assembly, typeof(T2).Assembly);
		}

		public static ComponentRegistry ForAssembliesOf<T1, T2, T3>()
		{
			return new ComponentRegistry(typeof(T1).Assembly, typeof(T2).Assembly, typeof(T3).Assembly);
		}

		public static ComponentRegistry ForAssembliesOf<T1, T2, T3, T4>()
		{
			return new ComponentRegistry(typeof(T1).Assembly, typeof(T2).Assembly, typeof(T3).Assembly, typeof(T4).Assembly);
		}

		public ComponentRegistry(params Type[] types)
		{
			foreach (var type in types)
				RegisterType(type);
		}

		public ComponentRegistry()
		{
			// GetType returns the runtime type, so a subclass registers its own assembly here
			// rather than this class's.
			RegisterAssembly(this.GetType().Assembly);
			RegisterAssembly(typeof(ILibrary).Assembly);
		}

		public void FinalizeRegistration()
		{
			_registrationClosed = true;
		}

		public ComponentRegistry RegisterAssembly(Assembly assembly)
		{
			if (assembly == null)
				throw new ArgumentNullException("assembly");

			AssertRegistrationNotClosed();
			_assemblies.Add(assembly);
			return this;
		}

		private void AssertRegistrationNotClosed()
		{
			if (_registrationClosed)
				throw new InvalidOperationException("You must call AssemblyRegistry.Register() before FinalizeRegistration()!");
		}

		public ComponentRegistry RegisterType(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			AssertRegistrationNotClosed();
			_standaloneTypes.Add(type);
			return this;
		}

		public ComponentRegistry RegisterAssembliesOfServices(IServiceRegistry services)
		{
			AssertRegistrationNotClosed();

			foreach (var descriptor in services)
			{
				this.RegisterAssembly(descriptor.ServiceType.Assembly);
				this.RegisterAssembly(descriptor.ImplementationType.Assembly);
			}
			return this;
		}

		public ComponentRegistry RegisterTypeExclusionFilter(Predicate<Type> exclusionFilter)
		{
			AssertRegistrationNotClosed();
			_typeExclusionFilters.Add(exclusionFilter);
			return this;
		}

		public IEnumerable<Assembly> Assemblies
		{
			get
			{
				// Also lists the assemblies of standalone types, even though Types does not
				// include the rest of those assemblies' types.
				return _assemblies.Union(_standaloneTypes.Select(t => t.Assembly).Distinct());
			}
		}

		public IEnumerable<Type> Types
		{
			get
			{
				// GetTypes runs again for each assembly on every enumeration, and the union keeps
				// a standalone type that also lives in a registered assembly only once.
				return _assemblies.SelectMany(a => a.GetTypes())
								.Union(_standaloneTypes)
								.Distinct()
								.Select(type => new
								{
									type,
									ok = _typeExclusionFilters.All(filter => !filter(type)),
								})
								.Where(a => a.ok)
								.Select(a => a.type);
			}
		}

		/// <summary>
		/// The concrete, closed types that implement a closed form of the open generic service.
		/// </summary>
		public IEnumerable<Type> GetAllImplementationsOfOpenGenericService(Type openGenericService)
		{
			return Types.Where(t => !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition && t.ImplementsAnySubstitutionOf(openGenericService));
		}

		public IEnumerable<Type> TypesWithGenericBaseTypes
		{
			get
			{
				// Types is materialized once and seeds the set, so the walk only adds nested and
				// base types that are not already listed.
				var types = this.Types.ToArray();
				var result = new HashSet<Type>(types);
				foreach (var t in types)
				{
					CollectGenericBaseTypes(result, t);
				}
				return result;
			}
		}

		/// <summary>
		/// Stops the walk at a missing base (null), at object, at open generic definitions and at
		/// types already collected, so no type is walked twice.
		/// </summary>
		private static bool NeedToIncude(HashSet<Type> types, Type t)
		{
			return t != null && t != typeof(object) && !t.IsGenericTypeDefinition && !types.Contains(t);
		}

		/// <summary>
		/// Adds the type, then recurses into its public nested types and its base chain. For class
		/// A : B&lt;int&gt; where B&lt;T&gt; : C, walking A adds B&lt;int&gt; and then C, and
		/// B&lt;T&gt; itself is skipped as a definition.
		/// </summary>
		private void CollectGenericBaseTypes(HashSet<Type> types, Type current)
		{
			types.Add(current);

			// With a debugger attached, this halts on any type whose name contains XmlSerializers;
			// without a debugger it has no effect.
			if (current.Name.Contains("XmlSerializers") && Debugger.IsAttached)
			{
				Debugger.Break();
			}


			foreach (var t in current.GetNestedTypes())
			{
				if (NeedToIncude(types, t))
					this.CollectGenericBaseTypes(types, t);
			}

			if (NeedToIncude(types, current.BaseType))
				this.CollectGenericBaseTypes(types, current.BaseType);
		}
	}
}
