using System;
using System.Linq;
using CoreEvents;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph
{
	public class ARGAgent : IDisposable, IHandle<RepositoryChangedMessage>
	{
		private IDependencyContainer Services => _library.Services;
		public AggregateRootGraph Graph { get; }

		public ARGAgent(ILibrary library, IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;
			Graph = new AggregateRootGraph();
			_library = library;
		}

		public void Init()
		{
			var repositories = Services.EnumerateAll_AnyRepositories();
			// Only repositories with a product component class meta are accepted, since the
			// ARGRepository constructor throws for any other.
			Graph.Init(repositories.Where(r => r.TryGetProductComponentClassMeta() != null));
			_eventAggregator.Subscribe(this);
		}

		public void Dispose()
		{
			_eventAggregator.Unsubscribe(this);
		}

		public void Handle(RepositoryChangedMessage message)
		{
			ARGRepository repo;
			// Changes to repositories outside the graph are ignored.
			if (!Graph.TryGetRepository(message.SourceRepositoryEntityType, out repo)) return;

			var changeRepo = Services.GetRepository(message.SourceRepositoryEntityType);
			System.Collections.Generic.IEnumerable<ARGNode> dependantIds = null;

			if (message.IdChanged) {
				// Note that we need the deps before the change (when we still have
				// nodes with the old id), but we need to rename after the change,
				// when we have a repository change message (many things happen
				// during a rename).
				dependantIds = Graph.GetNodesDependentUpon(message.OriginalId, changeRepo);
				// For an update, dependents are taken here under the old id, which is why the
				// Updated case skips its own lookup when the id changed.
				Graph.OnAggregateRootRenamed(message.OriginalId, message.CurrentId, changeRepo);
			}

			ARGNode changedNode;
			switch (message.ChangeType)
			{
				case RepositoryChangeInfo.Removed:
					// We can't be lazy, since we need to see what's depended on before
					// the node is deleted.
					dependantIds = Graph.GetNodesDependentUpon(
						message.OriginalId,
						changeRepo);
					// GetNode is called before deletion; for an id not yet in the graph it would
					// create and add a node, which the delete then removes.
					changedNode = repo.GetNode(message.OriginalId);
					Graph.OnAggregateRootDeleted(message.OriginalId, changeRepo);
					break;

				case RepositoryChangeInfo.Created:
					// The node is added first so that existing missing placeholders referenced by
					// other nodes are turned live and their dependents can be found.
					Graph.OnAggregateRootAdded(message.CurrentId, changeRepo);
					dependantIds = Graph.GetNodesDependentUpon(
						message.CurrentId,
						changeRepo);
					changedNode = repo.GetNode(message.CurrentId);
					break;

				case RepositoryChangeInfo.Updated:
					// We are forcing a node to rebuild itself on every save.
					// This is computationally expensive when it happens often.
					if (!message.IdChanged)
						dependantIds = Graph.GetNodesDependentUpon(
							message.CurrentId,
							changeRepo);

					changedNode = repo.GetNode(message.CurrentId);
					changedNode.RebuildEdges();
					break;

				default:
					// Also guards the later use of changedNode and dependantIds, which are
					// assigned only in the handled cases.
					throw new ArgumentOutOfRangeException(nameof(message), message, "Unknown repository message type!");

			}
			var dependantEntries = dependantIds.Select(node => new AggregateRootsInvalidatedMessage.Entry(node)).ToArray();

			// The changed node is sent as the source so that its own cached copy is dropped along
			// with those of its dependents.
			_eventAggregator.PublishOnCurrentThread(new AggregateRootsInvalidatedMessage(dependantEntries, new AggregateRootsInvalidatedMessage.Entry(changedNode)));
		}

		private readonly IEventAggregator _eventAggregator;
		private readonly ILibrary _library;
	}
}
