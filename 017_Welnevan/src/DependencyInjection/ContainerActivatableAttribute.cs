using Welnevan.DependencyInjection;
using Welnevan.Utils;
using System;
using System.Linq;

namespace Welnevan.DependencyInjection
{
	public class ContainerActivatableAttribute : Attribute
	{
		public bool Singleton { get; private set; }

		public ContainerActivatableAttribute(bool singleton = false)
		{
			this.Singleton = singleton;
		}

		/// <summary>
		/// Singleton or transient registration follows the flag given to the attribute.
		/// </summary>
		protected virtual void Register(Type type, IDependencyContainer container)
		{
			if (this.Singleton)
			{
                container.RegisterSingleton(type, type);
			}
			else
			{
                container.Register(type);
			}
		}

		public static void RegisterAll(IDependencyContainer container, ComponentRegistry components, bool checkTypeInterfaces = true)
		{
			// Inherited attributes and, optionally, those on interfaces are counted when choosing
			// types, and the attribute that is read is looked up the same way.
			foreach (var t in components.Types.Where(t => t.IsAttributeDefined<ContainerActivatableAttribute>(true, checkTypeInterfaces)).ToArray())
			{
				var type = t.TryGetSingleAttribute<ContainerActivatableAttribute>(true, checkTypeInterfaces);
				type.Register(t, container);
			}
		}
	}
}
