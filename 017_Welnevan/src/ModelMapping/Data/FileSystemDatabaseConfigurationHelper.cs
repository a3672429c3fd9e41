/*
 * Registers file-system repositories and icon source resolvers as singletons in the library's
 * dependency container. Each registration also adds an initializer that points the instance at a
 * subdirectory of RootDirectory and calls Init. The subdirectory is named by a naming strategy.
 * Caching, read-only mode and per-type preloading are taken from this helper's properties when the
 * initializer runs.
 */
namespace Welnevan.ModelMapping.Data {
    using Welnevan.DependencyInjection;
    using Welnevan.ProductModeling;
    using Welnevan.ProductModeling.Data;
    using Welnevan.ProductModeling.Data.Serialization;
    using Welnevan.ProductModeling.DefinitionDOM;
    using System;
    using System.Data.Entity.Design.PluralizationServices;

    using System.Globalization;
    using System.IO;

    public class FileSystemDatabaseConfigurationHelper {
        public const string DefaultDrawingSuffix = ".Drawings";
        public const string DefaultIconSuffix = ".Icons";
        public const string DefaultXamlIconSuffix = ".Xamls";
        public const string DefaultStructureSuffix = ".Structs";

        /// <summary>
        /// Each access creates a new strategy instance.
        /// </summary>
        public static INamingStrategy DefaultXmlRepositoryNamingStrategy
            => new RepositoryPathNamingStrategyForSplitXml();

        private const bool AreXMLsSplitByDefault = true;

        private INamingStrategy XmlRepositoryNamingStrategy { get; }
            = DefaultXmlRepositoryNamingStrategy;

        private INamingStrategy IconDirectoryNamingStrategy { get; }
            = new IconDirectoryNamingStrategy();

        private readonly Func<string> _getRootDirectoryPath;

        public ILibrary Library { get; }

        private IDependencyContainer Services => Library.Services;

        public bool EnableCaching { get; set; }
        public bool ReadonlyRepositories { get; set; }

        /// <summary>
        /// The delegate is evaluated on every access, so initializers use the root path current at
        /// that time.
        /// </summary>
        public string RootDirectory => _getRootDirectoryPath();

        /// <summary>
        /// The strategy is called with the entity type. The default preloads every repository.
        /// </summary>
        public Func<Type, bool> PreloadStrategy { get; set; } = _ => true;

        public FileSystemDatabaseConfigurationHelper(ILibrary library, Func<string> getRootDirectoryPath = null) {
            _getRootDirectoryPath = getRootDirectoryPath;
            Library = library;
        }

        public void RegisterXmlRepository<TDefinition>()
            where TDefinition : ProductComponentDefinition, ICanBeEntity
                => this.RegisterFileSystemRepository<
                        TDefinition,
                        XmlFileCollectionRepository<TDefinition>>();

        public void RegisterFileSystemRepository<T, TRepositoryImplementation>()
            where T : class, ICanBeEntity
            where TRepositoryImplementation : class, IRepository<T>, IFileSystemRepository
                => this.RegisterFileSystemRepository<T, TRepositoryImplementation>(null);

        /// <summary>
        /// A null relativePath falls back to the naming strategy. That strategy applies
        /// RemoveSuffix("Definition") to the type name and pluralizes the result in English.
        /// </summary>
        public void RegisterFileSystemRepository<T, TRepositoryImplementation>(string relativePath)
            where T : class, ICanBeEntity
            where TRepositoryImplementation : class, IRepository<T>, IFileSystemRepository
        {
            relativePath = relativePath ?? XmlRepositoryNamingStrategy.GetName(typeof(T));

            Services.RegisterSingleton<
                IRepository<T>,
                TRepositoryImplementation>();

            // The callback reads RootDirectory and the helper's settings when it runs, not at
            // registration.
            Services.RegisterInitializer<IRepository<T>>(repository => {
                var path = Path.Combine(RootDirectory, relativePath);
                var fsRepo = (IFileSystemRepository)repository;

                // The caching and read-only flags must be set before Init, because Init may
                // preload and fill the cache according to these flags.
                if (repository is ICachingRepository cachingRepository) {
                    cachingRepository.EnableEntityCaching = EnableCaching;
                    cachingRepository.IsReadonly = ReadonlyRepositories;
                }

                var preloadIsEnabled = PreloadStrategy(typeof(T));

                // Init creates the directory if it is missing, resets the caches and optionally
                // reads all files.
                fsRepo.Init(path, preloadIsEnabled);

                Library.FileSystemRepositories.AddRepositoryInfo(
                    typeof(T),
                    null);
            });
        }

        public void RegisterIconSourceResolver<T, TIconSourceResolver>(
            Action<TIconSourceResolver> initializer = null)
                where T : class
                where TIconSourceResolver : class, IIconSourceResolver<T> {

            var iconSourcePath = IconDirectoryNamingStrategy
                .GetName(typeof(T));

            Services
                .RegisterSingleton<
                    IIconSourceResolver<T>,
                    TIconSourceResolver>();

            Services.RegisterInitializer<IIconSourceResolver<T>>(resolver => {
                var path                             = Path.Combine(RootDirectory,iconSourcePath);
                var iconSourceResolver = (TIconSourceResolver)resolver;
                // The caller's initializer runs before Init, so it can configure the resolver
                // before any preloading.
                initializer?.Invoke(iconSourceResolver);
                var fsRepo                         = resolver as IFileSystemRepository;
                var preloadIsEnabled     = PreloadStrategy(typeof(T));

                // Resolvers that are not file-system repositories are registered but never
                // initialized with a path.
                if (null != fsRepo)
                    fsRepo.Init(path, preloadIsEnabled);

            });
        }
    }

    /// <summary>
    /// Pluralization uses a static service created for the "en-us" culture.
    /// </summary>
    internal class RepositoryPathNamingStrategyForSplitXml : INamingStrategy {
        private static readonly PluralizationService _pluralizationService
            = PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-us"));

        public string GetName(Type aggregateRootDefType)
            => _pluralizationService.Pluralize(
                aggregateRootDefType.Name.RemoveSuffix("Definition"));
    }

    internal class RepositoryPathNamingStrategyForMergedXml : INamingStrategy {
        /// <summary>
        /// A type named Foo maps to "Foo.Repository.xml".
        /// </summary>
        public string GetName(Type aggregateRootDefType)
            => aggregateRootDefType.Name + ".Repository.xml";
    }

    internal class IconDirectoryNamingStrategy : INamingStrategy {
        /// <summary>
        /// A type named Foo maps to "Foo.Icons".
        /// </summary>
        public string GetName(Type aggregateRootDefType)
            => aggregateRootDefType.Name + ".Icons";
    }
}
