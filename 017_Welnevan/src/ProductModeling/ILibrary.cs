/*
 * The library is itself an object container, an object context and a product context. It adds a
 * cache, dependency injection access, the meta object registry and file system repository data.
 * Register and CloseRegistrations handle type registration, and GetManager returns the object
 * manager for a type.
 */
using System;
using System.Collections.Generic;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductModeling
{
    public interface ILibrary : IObjectContainer, IObjectContext, IKnowsLibrary, IProductContext
    {
        IObjectCache Cache { get; }
        
        DependencyInjectionProvider IoC { get; } 

        IDependencyContainer Services { get; }

        MetaObjectRegistry MetaObjectRegistry { get; }

        RepositoryRegistrationData FileSystemRepositories { get; }

        void Register(IEnumerable<Type> types);
        void Register(IEnumerable<IRegistratable> registratables);

        IObjectManager GetManager(Type type);

        /// <summary>
        /// The diagnostic flag defaults to false.
        /// </summary>
        void CloseRegistrations(bool diagnostic = false);
    }
}
