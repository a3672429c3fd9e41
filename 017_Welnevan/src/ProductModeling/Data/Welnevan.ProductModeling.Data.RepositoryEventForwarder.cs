/*
 * Bridges repository change events to an application-wide event aggregator. Registration adds the
 * forwarder as a singleton and sets Init as its initializer. Init subscribes a handler to the
 * Changed event of each repository that the library lists at that moment. Each message is then
 * republished unchanged.
 */
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.Data
{
    public class RepositoryEventForwarder
    {
        private readonly ILibrary _library;
        private readonly CoreEvents.IEventAggregator _eventAggregator;

        public RepositoryEventForwarder(ILibrary library, CoreEvents.IEventAggregator eventAggregator)
        {
            _library = library;
            _eventAggregator = eventAggregator;
        }

        public static void Register(ILibrary library)
        {
            Register(library.Services);
        }

        public static void Register(IDependencyContainer container)
        {
            container.RegisterSingleton<RepositoryEventForwarder>();
            // The container runs Init, so the subscriptions do not depend on any caller
            // remembering to make them.
            container.RegisterInitializer<RepositoryEventForwarder>((f) =>
            {
                f.Init();
            });
        }

        /// <summary>
        /// Only repositories listed when Init runs are subscribed. A second call adds a second
        /// handler to each one, and every message would then be published twice.
        /// </summary>
        public void Init()
        {
            foreach (var repository in _library.EnumerateAllRepositories())
            {
                repository.Changed += ForwardMessageToEventAggregator;
            }
        }

        private void ForwardMessageToEventAggregator(RepositoryChangedMessage obj)
        {
            _eventAggregator.PublishOnCurrentThread(obj);
        }
    }
}
